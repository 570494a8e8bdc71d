// Stand-in for MonoMod's RuntimeDetour and Cil: Hook detours a method for real through Harmony, so that every call of it
// runs the hook delegate with orig (which calls the original method), the instance and the arguments.
using System.Linq.Expressions;
using System.Reflection;
using HarmonyLib;

namespace MonoMod.RuntimeDetour
{
    /// <summary>
    /// In this stub a hook cannot be undone, while MonoMod's Hook is disposable.
    /// </summary>
    public class Hook
    {
        private static readonly Harmony harmony = new("MonoMod.RuntimeDetour");
        private static readonly Dictionary<MethodBase, Hook> hooks = new();
        [ThreadStatic] private static bool callingOriginal;
        private readonly MethodBase from;
        private readonly Delegate to;
        private readonly Delegate orig;

        public Hook(MethodBase from, Delegate to)
        {
            this.from = from;
            this.to = to;
            var origType = to.Method.GetParameters()[0].ParameterType;
            var parameters = origType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            var args = Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object))));
            orig = Expression.Lambda(origType, Expression.Call(Expression.Constant(this), nameof(CallOriginal), null, args), parameters).Compile();
            hooks[from] = this;
            harmony.Patch(from, prefix: new HarmonyMethod(typeof(Hook), nameof(Prefix)));
        }

        private void CallOriginal(object[] args)
        {
            callingOriginal = true;
            from.Invoke(args[0], args[1..]);
        }

        private static bool Prefix(object __instance, object[] __args, MethodBase __originalMethod)
        {
            if (callingOriginal)
            {
                callingOriginal = false;
                return true;
            }
            var hook = hooks[__originalMethod];
            hook.to.DynamicInvoke([hook.orig, __instance, .. __args]);
            return false;
        }
    }

    /// <summary>
    /// Empty here: it takes no method or manipulator and changes nothing, unlike MonoMod's ILHook,
    /// which rewrites a method's IL.
    /// </summary>
    public class ILHook { }
}

namespace MonoMod.Cil
{
    public class ILContext
    {
        public delegate void Manipulator(ILContext il);
    }
}
