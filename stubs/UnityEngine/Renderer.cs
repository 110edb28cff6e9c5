// Stand-in for UnityEngine.Renderer: holds its material; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material _material;

		public Material material
		{
			get => _material ??= new Material { name = name };
			set => _material = value;
		}
	}
}
