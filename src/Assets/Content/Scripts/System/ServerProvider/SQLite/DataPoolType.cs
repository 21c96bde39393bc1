/*
 * Kinds of data pool: sound, art and config, plus Default.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public enum DataPoolType
    {
        Sound,
        Art,
        Config,
        Default
    }
}
