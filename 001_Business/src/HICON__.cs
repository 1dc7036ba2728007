/*
 * Defines a value type whose whole content is one public int field.
 */
namespace Business
{
    public struct HICON__
    {
        public int unused;
    }
}
