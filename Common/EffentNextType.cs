/*
 * Five named values with explicit numbers; integer casts depend on these numbers, not on
 * declaration order.
 */
namespace Common
{
    public enum EffentNextType
    {
        ExcuteEffectRows = 3,
        None = 0,
        SolicitationEvent = 4,
        WhenHaveContine = 1,
        WhenNoHaveContine = 2
    }
}
