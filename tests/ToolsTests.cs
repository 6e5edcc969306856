/*
 * Exercises editor tools the way the inspector does. Their private serialized fields are set
 * through reflection, and then the one method marked with Odin's Button attribute is invoked.
 * Renderers are built as children of one root, each with a given material, and the tests check
 * which materials were swapped and which objects a mesh baker was given.
 */
using System.Linq;
using System.Reflection;
using Sirenix.OdinInspector;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ToolsTests
{
	/// <summary>Presses the tool's inspector button, as the editor does, with its serialized fields set.</summary>
	static void PressButton(MonoBehaviour tool, params (string field, object value)[] fields)
	{
		foreach (var (field, value) in fields)
			tool.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tool, value);
		// Single throws if the tool has no method marked with Button, or more than one.
		tool.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
			.Single(m => m.GetCustomAttribute<ButtonAttribute>() != null).Invoke(tool, null);
	}

	static T Child<T>(GameObject parent, string name, Material material) where T : Renderer
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		var renderer = go.AddComponent<T>();
		renderer.sharedMaterials = new[] { material };
		return renderer;
	}

	[Fact]
	public void MaterialIsReplacedOnlyOnTheRendererKindsTheFlagsAllow()
	{
		Engine.Reset();
		Material find = new Material(), replace = new Material();
		var root = new GameObject("Root");
		var mesh = Child<MeshRenderer>(root, "Mesh", find);
		var skinned = Child<SkinnedMeshRenderer>(root, "Skinned", find);
		var sprite = Child<SpriteRenderer>(root, "Sprite", find);
		// With skinned renderers excluded, only the MeshRenderer gets the new material; the
		// SpriteRenderer keeps the old one as well.
		PressButton(root.AddComponent<MaterialReplacer>(), ("find", find), ("replace", replace), ("includeSkinnedMeshRenderers", false));
		Assert.Same(replace, mesh.sharedMaterial);
		Assert.Same(find, skinned.sharedMaterial);
		Assert.Same(find, sprite.sharedMaterial);
	}

	[Fact]
	public void BakerToolsHandTheirRenderersToTheBaker()
	{
		Engine.Reset();
		Material allowed = new Material(Shader.Find("Allowed")), other = new Material(Shader.Find("Other"));
		var root = new GameObject("Root");
		var baker = root.AddComponent<MB3_MeshBaker>();
		var mesh = Child<MeshRenderer>(root, "Mesh", allowed);
		Child<MeshRenderer>(root, "OtherShader", other);
		var skinned = Child<SkinnedMeshRenderer>(root, "Skinned", allowed);

		// The OtherShader child is left out because its material's shader is not in the allowed
		// list.
		PressButton(root.AddComponent<AddProperMeshRenderersToMeshBaker>(), ("allowedShaders", new[] { allowed }));
		Assert.Equal(new[] { mesh.gameObject }, baker.objectsToCombine);
		// After the second tool runs, the baker's list holds only the skinned object, so the mesh
		// object from the first press is no longer in it.
		PressButton(root.AddComponent<SaveSystem.AddProperMeshSkinnedMeshRendererToMeshBaker>());
		Assert.Equal(new[] { skinned.gameObject }, baker.objectsToCombine);
	}
}
