/*
 * Selectable languages, plus a Default member after the four named ones.
 */
namespace Assets.Content.Scripts.System
{
    public enum LanguagesEnum
    {
        English,
        Portuguese,
        Russian,
        Spanish,
        Default
    }
}
