using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Snail
{
	/// <summary>
	/// A snail shows the body, shell, adornment and extension its part codes name (SetSnailPartsScript on the host's
	/// Prefabs/MenuSnail; ExtractSnailParts copies single parts out of it).
	/// </summary>
	public class SnailPartsTests : GameTest
	{
		/// <summary>
		/// Both are checked: a part can be hidden by deactivating it or by disabling its renderer.
		/// </summary>
		static bool Shown(Transform part)
		{
			return part.gameObject.activeSelf && part.renderer.enabled;
		}

		[Fact]
		public void PartCodesShowTheMatchingBodyShellAdornmentAndExtensionOnly()
		{
			Example.Host.Start();
			GameObject snail = (GameObject)Object.Instantiate(Resources.Load("Prefabs/MenuSnail"));
			// Placed away from the origin so the test can see the position come back after the
			// parts are attached.
			snail.transform.position = new Vector3(5f, 1f, 0f);
			SetSnailPartsScript parts = snail.GetComponent<SetSnailPartsScript>();
			StandIn.Frame();

			parts.head = 3;
			parts.shell = 5;
			parts.adornment = 2;
			parts.extension = 1;

			// The first 25 children are the bodies. Exactly one of them may be shown.
			Transform[] bodies = Enumerable.Range(0, 25).Select(i => snail.transform.GetChild(i)).ToArray();
			Assert.Equal(new[] { "body_03" }, bodies.Where(Shown).Select(b => b.name).ToArray());
			Transform shellRoot = snail.transform.FindRecursively("CATRigHead");
			Assert.Equal(new[] { "shell_05" }, shellRoot.Cast<Transform>().Where(t => t.renderer != null && Shown(t)).Select(t => t.name).ToArray());
			Transform palm = snail.transform.FindRecursively("CATRigRArmPalm");
			// The adornment is attached under the right palm, and the extension under the hub at
			// scale 0.03.
			Assert.Equal("snail_props_head_02(Clone)", palm.GetChild(0).name);
			Transform hub = snail.transform.FindRecursively("CATRigHub002");
			Assert.Equal("tier_01(Clone)", hub.GetChild(0).name);
			Assert.Equal(new Vector3(0.03f, 0.03f, 0.03f), hub.GetChild(0).localScale);
			// The initial structure is put on while the parts are attached, then the snail's own place comes back.
			Assert.Equal(new Vector3(5f, 1f, 0f), snail.transform.position);

			// Code 0 removes the adornment and hides every shell.
			parts.adornment = 0;
			parts.shell = 0;
			Assert.Equal(0, palm.childCount);
			Assert.DoesNotContain(shellRoot.Cast<Transform>(), t => t.renderer != null && Shown(t));
			Assert.Empty(StandIn.Exceptions);

			Assert.Equal("shell_05(Clone)", ExtractSnailParts.getInstance().getShell(5).name);
			Assert.Equal("body_25(Clone)", ExtractSnailParts.getInstance().getBody(25).name);
			// Body 26 is past the last one and gives null.
			Assert.Null(ExtractSnailParts.getInstance().getBody(26));
		}
	}
}
