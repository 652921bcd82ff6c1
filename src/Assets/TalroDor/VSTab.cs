/*
 * Declares VSTab, an enum whose only member is Welcome.
 */
namespace TalroDor
{
    public enum VSTab
    {
        Welcome,
    }
}
