/*
 * Maps the Scenario entity to the script_scenarios table with Entity Framework Core. It limits the
 * text column lengths and makes deleting a scenario cascade to the rows that link it to scripts.
 */
using Oblatia.AdminTools.Core.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Oblatia.AdminTools.Infrastructure.Configurations;

public class ScenarioConfiguration : IEntityTypeConfiguration<Scenario>
{
    public void Configure(EntityTypeBuilder<Scenario> builder)
    {
        builder.ToTable("script_scenarios");

        builder.HasKey(s => s.Id);

        builder.Property(s => s.Name)
            .HasMaxLength(255)
            .IsRequired();

        // Not marked required, unlike Name, so only its length is limited.
        builder.Property(s => s.Description)
            .HasMaxLength(1000);

        // Stored as a non-Unicode column of at most 64 characters.
        builder.Property(s => s.Hash)
            .HasMaxLength(64)
            .IsUnicode(false)
            .IsRequired();

        builder.HasMany(s => s.ScriptInScenarios)
            .WithOne()
            .HasForeignKey(ss => ss.ScenarioId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
