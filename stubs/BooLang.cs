// Stand-in for the engine's script runtime, Boo.Lang: the one call the game's scripts make.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Equality as == gives it, null-safe; the engine's objects compare as the engine does.
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs is UnityEngine.Object || rhs is UnityEngine.Object)
                return (lhs as UnityEngine.Object) == (rhs as UnityEngine.Object);
            return object.Equals(lhs, rhs);
        }
    }
}
