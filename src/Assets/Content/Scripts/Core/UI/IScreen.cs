/*
 * Contract for UI screens that expose an Initialize step.
 */
namespace Assets.Content.Scripts.Core.UI
{
    public interface IScreen
    {
        void Initialize();
    }
}
