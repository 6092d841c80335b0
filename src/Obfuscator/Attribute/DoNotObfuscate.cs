/*
 * Six empty marker attributes with no members or behaviour of their own, which matter only to
 * tools that read them. AttributeUsage limits the first to classes and methods, the next two to
 * any target and the last three to classes.
 */
using System;

namespace Obfuscator.Attribute
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class DoNotObfuscateMethodBodyAttribute : System.Attribute
    {
    }


    [AttributeUsage(AttributeTargets.All)]
    public class DoNotRenameAttribute : System.Attribute
    {
    }
    [AttributeUsage(AttributeTargets.All)]
    public class SharedNameAttribute : System.Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DoNotObfuscateClassAttribute : System.Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DoNotMakeClassUnDecompileAbleAttribute : System.Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DoNotUseClassForFakeCodeAttribute : System.Attribute
    {
    }
}
