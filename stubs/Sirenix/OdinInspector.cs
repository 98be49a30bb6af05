// Stand-in for Sirenix Odin Inspector: the editor attributes the game uses; they exist and do nothing at run time.
using System;

namespace Sirenix.OdinInspector
{
    public class RequiredAttribute : Attribute
    {
    }

    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute() { }
        public ButtonAttribute(string name) { }
    }

    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition) { }
    }

    public class FoldoutGroupAttribute : Attribute
    {
        public FoldoutGroupAttribute(string groupName) { }
    }
}

namespace Sirenix.Utilities
{
    // The namespace is only imported by the game; a namespace needs a type to exist.
    internal static class Placeholder
    {
    }
}
