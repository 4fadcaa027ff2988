// The one scene the scripts expect, built in code as Unity's inspector would wire it: only the objects
// and fields the scripts read; prefabs are kept under an inactive parent.
static partial class Scene
{
    public static void Build()
    {
    }
}
