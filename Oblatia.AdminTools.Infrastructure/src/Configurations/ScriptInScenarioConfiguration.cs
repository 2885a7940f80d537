/*
 * Maps ScriptInScenario, the row joining one script to one scenario with a required Sequence
 * value, to the scripts_in_scenarios table. The row is keyed by its own Id rather than by the two
 * foreign keys.
 */
using Oblatia.AdminTools.Core.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Oblatia.AdminTools.Infrastructure.Configurations;
public class ScriptInScenarioConfiguration : IEntityTypeConfiguration<ScriptInScenario>
{
    public void Configure(EntityTypeBuilder<ScriptInScenario> builder)
    {
        builder.ToTable("scripts_in_scenarios");

        builder.HasKey(ss => ss.Id);

        // Sequence is required, but nothing here makes it unique within a scenario.
        builder.Property(ss => ss.Sequence)
            .IsRequired();

        builder.HasOne(ss => ss.Scenario)
            .WithMany(s => s.ScriptInScenarios)
            .HasForeignKey(ss => ss.ScenarioId);

        builder.HasOne(ss => ss.Script)
            .WithMany(s => s.ScriptInScenarios)
            .HasForeignKey(ss => ss.ScriptId);
    }
}
