/*
 * Offers two iterator code generation calls, both with empty bodies, plus a constant of 6.
 */
namespace Pelnelin.Ecs
{
    public static class IteratorCodeGeneration
    {
        private const int nComponent = 6;

        public static void GenerateIteratorDelegates()
        {
        }

        public static void GenerateIteratorFunctions()
        {
        }
    }
}
