/*
 * Singleton component that MixedUwp and Touch fetch in Awake.
 */
using DesignPatterns;

namespace Controlers.Touches
{
    [DesignPatterns.Singleton(true, "Controlers/LeanTouch")]
    public class LeanTouchManager : Singleton<LeanTouchManager> { }
}
