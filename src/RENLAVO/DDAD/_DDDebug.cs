/*
 * Debug helpers: BreakVCSharp returns without side effects, NeedBreakVCSharp always returns false,
 * and DumpTransform renders a Transform hierarchy as an indented tree and logs it.
 */
namespace RENLAVO
{
using System.Text;
using UnityEngine;

public static class DDDebug
{
    public static void BreakVCSharp()
    {
        int a = 0;
        int b = 0;
        if(a + b > 60)
        {
            return;
        }

    }
    public static bool NeedBreakVCSharp()
    {
        return false;
    }
    public static void DumpTransform(Transform t,StringBuilder sb = null,int level = 0)
    {
        // Only the outermost call, made without a builder, logs; recursive calls share its
        // builder.
        bool needShowLog = (sb == null);
        if (sb == null)
        {
            sb = new StringBuilder();
        }
        const string spaces= "                                                                                                                         ";
        // Indent is four spaces per level, capped at the length of the constant; level 2 gives
        // eight spaces before "2.Name".
        if(level * 4 >= spaces.Length)
        {
            sb.Append(spaces);
        }
        else
        {
            sb.Append(spaces.Substring(0,level*4));
        }
        sb.Append(level).Append('.').AppendLine(t.name);
        foreach (Transform child in t)
        {
            DumpTransform(child,sb,level + 1);
        }
        if (needShowLog)
        {
            DDLog.Log1("Transform结构", sb);
        }
    }
}
}
