/*
 * Built-in menu command identifiers, numbered explicitly from one.
 */
namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public enum MenuItemId
    {
        FreeUpSpace = 1,
        AlwaysKeepOnThisDevice = 2,
        Lock = 3,
        Unlock = 4,
        ViewOnline = 5
    }
}
