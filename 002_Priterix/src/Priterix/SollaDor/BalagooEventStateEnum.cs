/*
 * Four implicit states from 0; Finding is the value of an uninitialized field.
 */
namespace Priterix.SollaDor
{
    public enum BalagooEventStateEnum
    {
        Finding,
        Following,
        NestFound,
        EggFound
    }
}
