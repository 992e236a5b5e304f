/*
 * Declares an empty internal class with no members or behavior.
 */
namespace ZensaNex.CydeLio.App.Class
{
    class prueba
    {
    }
}
