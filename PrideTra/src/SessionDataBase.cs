/*
 * Empty class with only a parameterless constructor; it holds no fields or behavior.
 */
namespace PrideTra
{
    public class SessionDataBase
    {
        public SessionDataBase() { }
    }
}
