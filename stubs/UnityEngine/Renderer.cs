// Stand-in for Unity's UnityEngine.Renderer and MeshRenderer: the materials a renderer would draw with.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        Material instance;

        public Material sharedMaterial
        {
            get => shared.Length > 0 ? shared[0] : null;
            set
            {
                if (shared.Length == 0) shared = new Material[1];
                shared[0] = value;
            }
        }

        // The first access gives this renderer its own copy of the shared material, which then becomes its material.
        public Material material
        {
            get
            {
                if (sharedMaterial != null && !ReferenceEquals(shared[0], instance))
                {
                    instance = new Material(shared[0]);
                    instance.name += " (Instance)";
                    shared[0] = instance;
                }
                return sharedMaterial;
            }
        }

        // Arrays are copies both ways, so editing a returned array changes nothing.
        public Material[] sharedMaterials
        {
            get => (Material[])shared.Clone();
            set => shared = (Material[])value.Clone();
        }

        // No per-renderer instances are tracked for arrays: setting materials replaces sharedMaterials.
        public Material[] materials
        {
            set => sharedMaterials = value;
        }
    }

    public class MeshRenderer : Renderer { }
}
