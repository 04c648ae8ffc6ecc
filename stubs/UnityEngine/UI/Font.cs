// Stand-in for UnityEngine.Font (engine): a font asset of the legacy UI Text; a blank named object.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }

        public Material material { get; set; }
        public string[] fontNames { get; set; } = new string[0];
        public int fontSize { get; set; }
    }
}
