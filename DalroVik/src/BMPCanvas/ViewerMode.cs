/*
 * Three viewer display modes with fixed values: Off 0, Split 1, Full 2.
 */
namespace BMPCanvas
{
    internal enum ViewerMode
    {
        Off = 0,
        Split = 1,
        Full = 2,
    }
}
