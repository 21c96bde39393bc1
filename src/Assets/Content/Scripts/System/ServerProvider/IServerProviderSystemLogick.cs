/*
 * System-level server contract: an initialization step and an offline flag.
 */
namespace Assets.Content.Scripts.System.ServerProvider
{
    public interface IServerProviderSystemLogick
    {
        bool IsOffline { get; }
        void Initialize();
    }
}
