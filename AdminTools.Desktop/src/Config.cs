/*
 * Holds the two required settings Startup reads from embedded JSON.
 */
namespace AdminTools.Desktop
{
    public class Config
    {
        public required string database_backup_dirrectory { get; init; }
        public required string database_name { get; init; }

    }
}
