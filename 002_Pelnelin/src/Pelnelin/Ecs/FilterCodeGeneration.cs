/*
 * Offers a filter code generation call whose body does nothing.
 */
namespace Pelnelin.Ecs
{
    public static class FilterCodeGeneration
    {
        public static void GenerateFilterCode()
        {
        }
    }
}
