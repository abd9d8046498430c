/*
 * Checks how the layout helpers place objects. TableLayout fills rows of three from its children,
 * either at once or, for listed items with a delay, over several frames. GUIAnchor and
 * AnchorSetter re-place objects after the screen width and the camera move. Vector3 values are
 * compared with Assert.Equal, which uses Equals, so positions must match exactly rather than
 * within Vector3's ==.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Gui
{
	public class LayoutTests : GameTest
	{
		[Fact]
		public void ATableLayoutPlacesItsItemsInRowsAndColumns()
		{
			GuiScene.Start();
			TableLayout table = GuiScene.Add<TableLayout>("Table", t =>
			{
				t.columns = 3;
				t.horizontalPadding = 2f;
				t.verticalPadding = 1.5f;
			});
			Transform[] items = new Transform[7];
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = new GameObject("Item" + i).transform;
				items[i].parent = table.transform;
			}

			// Item i goes to column i % 3 and row i / 3, at x = 2 × column and y = −1.5 × row.
			// Item 4 is column 1, row 1, so it lands at (2, −1.5); item 6 is column 0, row 2, so
			// (0, −3).
			table.Refresh();
			Assert.Equal(new Vector3(0f, 0f, 0f), items[0].localPosition);
			Assert.Equal(new Vector3(4f, 0f, 0f), items[2].localPosition);
			Assert.Equal(new Vector3(2f, -1.5f, 0f), items[4].localPosition);
			Assert.Equal(new Vector3(0f, -3f, 0f), items[6].localPosition);

			// Listed items go in the list's order, one every positioningDelay seconds.
			table.tableItems.Add(items[6]);
			table.tableItems.Add(items[0]);
			table.positioningDelay = 0.5f;
			// With a delay the refresh is still running right after the call, yet the first listed
			// item, items[6], already sits in the first cell. items[0] reaches the second cell,
			// (2, 0), once the frames have run.
			table.Refresh();
			Assert.True(table.isRefreshing);
			Assert.Equal(new Vector3(0f, 0f, 0f), items[6].localPosition);
			Host.Run("frames 20");
			Assert.False(table.isRefreshing);
			Assert.Equal(new Vector3(2f, 0f, 0f), items[0].localPosition);
		}

		[Fact]
		public void AnchoredObjectsFollowTheScreenEdgesAndCentre()
		{
			Camera camera = GuiScene.Start();
			// Screen.width is static and shared by all tests, so it is put back in finally even
			// when an assertion fails.
			int width = Screen.width;
			try
			{
				// 960x640 with an orthographic size of 5: the screen spans x -7.5..7.5, y -5..5.
				GameObject footer = new GameObject("Footer");
				footer.transform.position = new Vector3(7f, 4.5f, 0f);
				GUIAnchor anchor = footer.AddComponent<GUIAnchor>();
				anchor.targetCamera = camera;
				anchor.anchor = GUIAnchor.Anchor.TopRight;
				AnchorSetter centred = GuiScene.Add<AnchorSetter>("Logo", a => a.anchor = AnchorSetter.Anchor.CenterHorizontal);
				centred.transform.position = new Vector3(3f, 2f, 1f);
				Host.Run("frames 1");

				// A width of 1136 at a height of 640 gives a half-width of 5 × 1136 / 640 = 8.875.
				// With the camera at x 1 the right edge is at 9.875, and the footer keeps its 0.5
				// from the right and top edges: (9.375, 4.5).
				Screen.width = 1136;
				camera.transform.position = new Vector3(1f, 0f, -10f);
				// doRefresh makes the AnchorSetter place itself again. It then sits at the
				// camera's x of 1, keeping its own y and z.
				centred.doRefresh = true;
				Host.Run("frames 1");

				Assert.Equal(new Vector3(9.375f, 4.5f, 0f), footer.transform.position);
				Assert.Equal(new Vector3(1f, 2f, 1f), centred.transform.position);
			}
			finally
			{
				Screen.width = width;
			}
		}
	}
}
