/*
 * Maps the Script entity to the scripts table, requiring its name, content and content hash.
 * Deleting a script cascades to its rows in the scripts_in_scenarios link table.
 */
using Oblatia.AdminTools.Core.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Oblatia.AdminTools.Infrastructure.Configurations;

public class ScriptConfiguration : IEntityTypeConfiguration<Script>
{
    public void Configure(EntityTypeBuilder<Script> builder)
    {
        builder.ToTable("scripts");

        builder.HasKey(s => s.Id);

        builder.Property(s => s.Name)
            .HasMaxLength(255)
            .IsRequired();

        builder.Property(s => s.Description)
            .HasMaxLength(1000);

        // Content is required, but no length limit is set for it here, unlike Name and
        // Description.
        builder.Property(s => s.Content)
            .IsRequired();

        // Same shape as the scenario Hash: non-Unicode and at most 64 characters.
        builder.Property(s => s.HashContent)
            .HasMaxLength(64)
            .IsUnicode(false)
            .IsRequired();

        builder.HasMany(s => s.ScriptInScenarios)
            .WithOne()
            .HasForeignKey(ss => ss.ScriptId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
