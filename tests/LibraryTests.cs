// Tests of the library parts and components, each from an empty world.
using System;
using System.Collections.Generic;
using System.IO;
using jaldatec.system;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Tests that build scene objects call Fresh first, while the geometry and colour tests need no
	/// world. Parallel runs are off for the assembly because Engine, Application and PlayerPrefs
	/// settings are static and shared across tests.
	/// </summary>
	public class LibraryTests
	{
		/// <summary>Empties the world and gives PlayerPrefs a file of their own.</summary>
		internal static void Fresh()
		{
			Engine.RegisterScene("Empty", delegate { });
			Engine.LoadScene("Empty");
			// A new Guid in the name gives each test its own PlayerPrefs file, so saved keys do
			// not carry over between tests.
			Engine.PlayerPrefsPath = Path.Combine(Path.GetTempPath(), "libtests_" + Guid.NewGuid() + ".txt");
		}

		internal static void Near(Vector4 expected, Vector4 actual)
		{
			// Compares by the length of the difference, under 1e-4; Vector3 and Color arguments
			// convert to Vector4, a Vector3 with w 0.
			Assert.True((expected - actual).magnitude < 1e-4f, "expected " + expected + ", got " + actual);
		}

		static Renderer WithMaterial(GameObject pObject)
		{
			Renderer r = pObject.AddComponent<MeshRenderer>();
			r.material = new Material(Shader.Find("Diffuse"));
			return r;
		}

		#region Timed actions

		[Fact]
		public void TimedActionStepsEveryFrameAfterItsDelayAndCompletes()
		{
			Fresh();
			// 32 frames a second keep the frame times exact in binary.
			int rate = Application.targetFrameRate;
			Application.targetFrameRate = 32;
			List<float> seen = new List<float>();
			bool completeAtLast = false;
			// The action waits 0.125 s, then runs for 0.2 s; adding it again with Add(action) does
			// not make it step twice a frame, as seen holds each time once.
			TimeAction action = TimeBehaviour.Add(0.125f, 0.2f, delegate(TimeAction a) { seen.Add(a.elapsed); completeAtLast = a.isComplete; });
			TimeBehaviour.Add(action);
			int removedSteps = 0;
			// With no delay this one-second action steps from the first frame: four steps in 0.125
			// s at 1/32 s each.
			TimeAction removed = TimeBehaviour.Add(1f, delegate(TimeAction a) { removedSteps++; });
			try
			{
				Engine.Wait(0.125f);
				Assert.Empty(seen);
				Assert.Equal(4, removedSteps);
				TimeBehaviour.Remove(removed);
				// Actions go on across a scene load.
				Engine.LoadScene("Empty");
				Engine.Step();
				Assert.Equal(new List<float> { 0f }, seen);
				Engine.Wait(1f);
			}
			finally { Application.targetFrameRate = rate; }

			// The removal is queued: the action steps once more in that frame, then never again.
			Assert.Equal(5, removedSteps);
			// Elapsed rises by 1/32 s a frame from 0, and its last value is the 0.2 duration
			// rather than 0.21875; that step also reports isComplete.
			Assert.Equal(new List<float> { 0f, 0.03125f, 0.0625f, 0.09375f, 0.125f, 0.15625f, 0.1875f, 0.2f }, seen);
			Assert.True(completeAtLast);
			Assert.True(action.isComplete);
		}

		#endregion

		#region Animators

		[Fact]
		public void OneShotTransformSnapsToItsStartPlaysToItsEndPoseAndCallsCompletion()
		{
			Fresh();
			GameObject parent = new GameObject("parent");
			parent.transform.position = new Vector3(100, 0, 0);
			AnimatorTransform anim = new GameObject("door").AddComponent<AnimatorTransform>();
			anim.transform.parent = parent.transform;
			// With local set, toPosition is relative to the parent, so the end lies at 100 + 10 on
			// x in world space.
			anim.local = true;
			anim.toPosition = new Vector3(10, 0, 0);
			anim.toRotation = Quaternion.Euler(0, 0, 90);
			anim.toScale = new Vector3(2, 2, 2);
			int calls = 0;
			GameObject completed = null;
			anim.__completed = delegate(GameObject o) { calls++; completed = o; };

			anim.Play(0.5f, Animator.Mode.OneShot);
			Near(new Vector3(100, 0, 0), anim.transform.position);
			Engine.Wait(0.25f);
			Near(new Vector3(5, 0, 0), anim.transform.localPosition);
			Assert.Equal(0, calls);
			Engine.Wait(0.5f);

			// After 0.75 s it has deactivated itself and called __completed once with its own
			// GameObject; 90 degrees about z turns right into up.
			Assert.False(anim.active);
			Assert.Equal(1, calls);
			Assert.Same(anim.gameObject, completed);
			Near(new Vector3(110, 0, 0), anim.transform.position);
			Near(new Vector3(0, 1, 0), anim.transform.rotation * Vector3.right);
			Near(new Vector3(2, 2, 2), anim.transform.localScale);
		}

		[Fact]
		public void LoopWrapsItsTimeEasesAndSkipsTimeJumps()
		{
			Fresh();
			AnimatorTransform anim = new GameObject("bar").AddComponent<AnimatorTransform>();
			anim.toPosition = new Vector3(10, 0, 0);
			anim.tween = Tween.Mode.In;
			int calls = 0;
			anim.__completed = delegate(GameObject o) { calls++; };

			// 0.11 s a loop: the fifth frame, at 0.125 s, wraps to 0.015 s.
			anim.Play(0.11f, Animator.Mode.Loop);
			Engine.Wait(0.2f);
			Assert.True(anim.active);
			Assert.Equal(0, calls);
			// The three frames after the wrap add 0.025 s each: 0.015, 0.04, 0.065, 0.09.
			Assert.Equal(0.09f, anim.time, 4);
			float ratio = 0.09f / 0.11f;
			// Tween In squares the ratio: (0.09 / 0.11)² ≈ 0.669, so x ≈ 6.69.
			Near(new Vector3(10 * ratio * ratio, 0, 0), anim.transform.position);

			// At 2 frames a second the next step is 0.5 s; ignoreTimeJump skips it, leaving 0.09,
			// and the normal step after gives 0.115, which wraps past 0.11 to 0.005.
			anim.ignoreTimeJump = true;
			int rate = Application.targetFrameRate;
			Application.targetFrameRate = 2;
			Engine.Step();
			Application.targetFrameRate = rate;
			Assert.Equal(0.09f, anim.time, 4);
			Engine.Step();
			Assert.Equal(0.005f, anim.time, 4);
		}

		[Fact]
		public void Sin180ColourFlashPeaksMidwayAndEndsOnItsFromColour()
		{
			Fresh();
			GameObject flash = new GameObject("flash");
			Renderer r = WithMaterial(flash);
			AnimatorColor anim = flash.AddComponent<AnimatorColor>();
			// Sin180 goes out and back: the named _TintColor reaches to at 0.25 s and returns to
			// from at the end, while the main color stays white.
			anim.tween = Tween.Mode.Sin180;
			anim.colorName = "_TintColor";
			anim.from = new Color(1, 0, 0, 0);
			anim.to = new Color(1, 1, 1, 1);
			bool done = false;
			anim.__completed = delegate(GameObject o) { done = true; };

			anim.Play(0.5f, Animator.Mode.OneShot);
			Near(anim.from, r.material.GetColor("_TintColor"));
			Engine.Wait(0.25f);
			Near(anim.to, r.material.GetColor("_TintColor"));
			Engine.Wait(0.5f);

			Assert.True(done);
			Near(anim.from, r.material.GetColor("_TintColor"));
			Near(Color.white, r.material.color);
		}

		[Fact]
		public void SpinLerpsAnglesFromItsStartPoseSoADeltaOf720TurnsTwice()
		{
			Fresh();
			AnimatorSpin spin = new GameObject("spin").AddComponent<AnimatorSpin>();
			// Euler angles are lerped from 90 by the 720 delta, not turned the shortest way: 270
			// at 0.25 s sends forward to −x, 450 at 0.5 s to +x, 630 to −x, and the end at 810 to
			// +x.
			spin.transform.rotation = Quaternion.Euler(0, 90, 0);
			spin.delta = new Vector3(0, 720, 0);
			spin.timeTotal = 1f;
			spin.autoStart = true;
			bool done = false;
			spin.__completed = delegate(GameObject o) { done = true; };

			Engine.Wait(0.25f);
			Near(new Vector3(-1, 0, 0), spin.transform.rotation * Vector3.forward);
			Engine.Wait(0.25f);
			Near(new Vector3(1, 0, 0), spin.transform.rotation * Vector3.forward);
			Engine.Wait(0.25f);
			Near(new Vector3(-1, 0, 0), spin.transform.rotation * Vector3.forward);
			Assert.False(done);
			Engine.Wait(0.5f);
			Assert.True(done);
			Near(new Vector3(1, 0, 0), spin.transform.rotation * Vector3.forward);
		}

		[Fact]
		public void BobbingAndShimmerWanderAlongTheirDiagonalAtTheirSpeed()
		{
			Fresh();
			UnityEngine.Random.seed = 7;
			Bobbing bob = new GameObject("lock").AddComponent<Bobbing>();
			bob.transform.localPosition = new Vector3(5, 5, 0);
			// MIN and MAX span y 4 to 6 around the start of 5, 5, with x held at 5; Shimmer keeps
			// its four channels equal between 0 and 1.
			bob.MIN = new Vector3(0, -1, 0);
			bob.MAX = new Vector3(0, 1, 0);
			bob.SPEED = 2;
			bob.mode = Animator.Mode.Loop;
			bob.autoStart = true;
			GameObject glow = new GameObject("glow");
			Renderer r = WithMaterial(glow);
			r.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			Shimmer shimmer = glow.AddComponent<Shimmer>();
			shimmer.MIN = new Color(0, 0, 0, 0);
			shimmer.MAX = new Color(1, 1, 1, 1);
			shimmer.SPEED = 2;
			shimmer.mode = Animator.Mode.Loop;
			shimmer.autoStart = true;

			Vector3 lastPosition = bob.transform.localPosition;
			Vector4 lastColor = r.material.GetColor("_TintColor");
			float bobPath = 0, shimmerPath = 0;
			for (int i = 0; i < 200; i++)
			{
				Engine.Step();
				Vector3 p = bob.transform.localPosition;
				Vector4 c = r.material.GetColor("_TintColor");
				Assert.Equal(5f, p.x, 4);
				Assert.InRange(p.y, 4f - 1e-4f, 6f + 1e-4f);
				Assert.True(c.x == c.y && c.y == c.z && c.z == c.w && c.x >= 0 && c.x <= 1, "off the diagonal: " + c);
				bobPath += Vector3.Distance(lastPosition, p);
				shimmerPath += (c - lastColor).magnitude;
				// 0.025 / 2 is the most one 0.025 s frame may cover, checked for position and
				// colour alike.
				Assert.InRange(Vector3.Distance(lastPosition, p), 0, 0.025f / 2 + 1e-4f);
				Assert.InRange((c - lastColor).magnitude, 0, 0.025f / 2 + 1e-4f);
				lastPosition = p;
				lastColor = c;
			}
			Assert.True(bob.active && shimmer.active);
			// Five seconds at half a unit a second, less the tails skipped where a leg wraps.
			Assert.InRange(bobPath, 2.2f, 2.501f);
			Assert.InRange(shimmerPath, 2.2f, 2.501f);
		}

		#endregion

		#region Texture sequences

		[Fact]
		public void TextureSequenceStepsItsFramesLoopsAndStops()
		{
			Fresh();
			GameObject screen = new GameObject("screen");
			Renderer r = WithMaterial(screen);
			TextureSequence seq = screen.AddComponent<TextureSequence>();
			seq.sequence = new Texture2D[5];
			for (int i = 0; i < 5; i++) seq.sequence[i] = new Texture2D(1, 1) { name = "t" + i };

			// With five textures the frame advances every quarter of the 0.91 s, 0.2275 s: 0.3 s
			// is frame 1 and 0.55 s, 2.4 quarters, frame 2.
			seq.Play(0.91f, 0, TextureSequence.Mode.Loop);
			Engine.Wait(0.3f);
			Assert.Equal(1, seq.frame);
			Assert.Equal("t1", r.material.mainTexture.name);
			Engine.Wait(0.25f);
			Assert.Equal(2, seq.frame);
			// The loop wraps at 0.925 s to 0.015 s, so 1.15 s in it is 0.24 s, past a quarter.
			Engine.Wait(0.6f);
			Assert.True(seq.active);
			Assert.Equal(0.24f, seq.time, 4);
			Assert.Equal(1, seq.frame);

			// Playing again as OneShot restarts from frame 0; after its second it stops, inactive,
			// on t4, the last texture.
			seq.Play(1f, 0, TextureSequence.Mode.OneShot);
			Engine.Wait(1.1f);
			Assert.False(seq.active);
			Assert.Equal(4, seq.frame);
			Assert.Equal("t4", r.material.mainTexture.name);
		}

		[Fact]
		public void ShaderTextureSequenceStartsAtItsFrameAndStepsToItsLast()
		{
			Fresh();
			GameObject screen = new GameObject("screen");
			Renderer r = WithMaterial(screen);
			ShaderTextureSequence seq = screen.AddComponent<ShaderTextureSequence>();
			seq.from = 0;
			seq.to = 8;

			// From 0 to 8 spans eight steps, so the grid cell is 0.125 and starting at frame 4
			// puts time at 1 of 2 s; 0.3 s later it shows frame 5, where 0.625 is 5 × 0.125 and
			// 0.875 is 1 − 0.125.
			seq.Play(2f, 4, ShaderTextureSequence.Mode.OneShot);
			Assert.Equal(0.125f, r.material.GetFloat("_Grid"));
			Assert.Equal(1f, seq.time);
			Assert.Equal(4, seq.frame);
			Engine.Wait(0.3f);
			Assert.Equal(5, seq.frame);
			Assert.Equal(new Vector4(0.625f, 0.875f, 0, 0), r.material.GetVector("_UV"));
			Engine.Wait(1f);
			Assert.False(seq.active);
			Assert.Equal(8, seq.frame);
		}

		#endregion

		#region Geometry and colour helpers

		[Fact]
		public void Line2DOptimiseMergesDropsDuplicatesAndFreeEndsLeavingTheClosedShape()
		{
			List<Line2D> lines = new List<Line2D> {
				new Line2D(new Vector2(0, 0), new Vector2(1, 0)),
				new Line2D(new Vector2(1, 0), new Vector2(2, 0)),
				new Line2D(new Vector2(2, 0), new Vector2(0, 2)),
				new Line2D(new Vector2(0, 2), new Vector2(2, 0)),
				new Line2D(new Vector2(0, 2), new Vector2(0, 0)),
				new Line2D(new Vector2(2, 0), new Vector2(3, 1))
			};
			// The two lines along y = 0 merge into (0,0)-(2,0), the reversed copy of (2,0)-(0,2)
			// is dropped, and (2,0)-(3,1) goes because (3,1) touches no other line, leaving the
			// triangle's three sides.
			Line2D.Optimise(ref lines, 0.99f, 0.01f);

			Assert.Equal(3, lines.Count);
			Assert.NotNull(Line2D.Contains(lines, new Vector2(2, 0), new Vector2(0, 0), 0.01f));
			Assert.NotNull(Line2D.Contains(lines, new Vector2(0, 2), new Vector2(2, 0), 0.01f));
			Assert.NotNull(Line2D.Contains(lines, new Vector2(0, 0), new Vector2(0, 2), 0.01f));
			Assert.Null(Line2D.Contains(lines, new Vector2(0, 0), new Vector2(0, 2.5f), 0.01f));
			Assert.Equal(3, Line2D.GetPoints(ref lines, 0.01f).Count);
		}

		[Fact]
		public void Line2DBoundsAndNormaliseKeepTheAspect()
		{
			List<Line2D> lines = new List<Line2D> {
				new Line2D(new Vector2(1, 2), new Vector2(3, 0)),
				new Line2D(new Vector2(5, 1), new Vector2(2, 4))
			};
			Rect bounds = Line2D.GetBounds(lines);
			Assert.Equal(new Rect(1, 0, 4, 4), bounds);

			lines = new List<Line2D> { new Line2D(new Vector2(1, 0), new Vector2(5, 2)) };
			// Normalise moves the lines to the origin and divides both axes by the larger span, 4,
			// so (1,0)-(5,2) becomes (0,0)-(1,0.5).
			Line2D.Normalise(ref lines);
			Near((Vector3)new Vector2(0, 0), (Vector3)lines[0].from);
			Near((Vector3)new Vector2(1, 0.5f), (Vector3)lines[0].to);
		}

		[Fact]
		public void Line3DOptimiseOnlyMergesAndGetPointsKeepsEachEndOnce()
		{
			List<Line3D> lines = new List<Line3D> {
				new Line3D(new Vector3(0, 0, 0), new Vector3(1, 0, 0)),
				new Line3D(new Vector3(2, 0, 0), new Vector3(1, 0, 0)),
				new Line3D(new Vector3(0, 0, 1), new Vector3(0, 0, 0))
			};
			// Unlike Line2D, the 3D form only merges: the two x-axis lines become one from (2,0,0)
			// to (0,0,0), and the line to (0,0,1) stays though that end touches nothing; GetPoints
			// lists the three distinct ends.
			Line3D.Optimise(ref lines, 0.99f, 0.01f);

			Assert.Equal(2, lines.Count);
			Assert.NotNull(Line3D.Contains(lines, new Vector3(2, 0, 0), new Vector3(0, 0, 0), 0.01f));
			Assert.NotNull(Line3D.Contains(lines, new Vector3(0, 0, 0), new Vector3(0, 0, 1), 0.01f));
			Assert.Equal(3, Line3D.GetPoints(ref lines).Count);
		}

		[Fact]
		public void PointHelperBoundsStrictContainsAndNormalise()
		{
			List<Vector2> points = new List<Vector2> { new Vector2(10, 20), new Vector2(110, 70), new Vector2(60, 45) };
			Assert.Equal(new Rect(10, 20, 100, 50), PointHelper.GetBounds(points));
			// Contains is strict: 0.5 from (60, 45) is inside a tolerance of 1, exactly 1 is not.
			Assert.True(PointHelper.Contains(points, new Vector2(60, 45.5f), 1f));
			Assert.False(PointHelper.Contains(points, new Vector2(60, 46), 1f));

			// Normalise subtracts (10, 20) and divides both axes by the larger span, 100.
			PointHelper.Normalise(ref points);
			Near((Vector3)new Vector2(0, 0), (Vector3)points[0]);
			Near((Vector3)new Vector2(1, 0.5f), (Vector3)points[1]);
			Near((Vector3)new Vector2(0.5f, 0.25f), (Vector3)points[2]);
			Assert.Equal(5f, PointHelper.Length(new Vector2(3, -4)), 5);
		}

		[Fact]
		public void MathHelperRotatesSignsAndWrapsAngles()
		{
			Quaternion q = Quaternion.Euler(30, 0, 90);
			Quaternion doubled = new Quaternion(q.x * 2, q.y * 2, q.z * 2, q.w * 2);
			Vector3 v = new Vector3(1, 2, 3);
			// QuatToMatrix gives the same rotation for q scaled by 2, so it does not rely on unit
			// length.
			Near(q * v, MathHelper.QuatToMatrix(q).MultiplyVector(v));
			Near(q * v, MathHelper.QuatToMatrix(doubled).MultiplyVector(v));

			Assert.Equal(1, MathHelper.SignNonZero(0));
			Assert.Equal(-1, MathHelper.SignNonZero(-0.5f));
			// Angles wrap by whole turns into the range about zero: 3π/2 becomes −π/2 and 5π/2
			// becomes π/2.
			Assert.Equal(-Mathf.PI / 2, MathHelper.NormalizeAngle(3 * Mathf.PI / 2), 4);
			Assert.Equal(Mathf.PI / 2, MathHelper.NormalizeAngle(-3 * Mathf.PI / 2), 4);
			Assert.Equal(Mathf.PI / 2, MathHelper.NormalizeAngle(5 * Mathf.PI / 2), 4);
			Assert.Equal(-Mathf.PI / 4, MathHelper.NormalizeAngle(-Mathf.PI / 4), 4);
		}

		static float Winding(Mesh m)
		{
			// The z of the cross product of the first triangle's edges is positive when that
			// triangle runs counter-clockwise in the xy plane.
			Vector3 a = m.vertices[m.triangles[0]], b = m.vertices[m.triangles[1]], c = m.vertices[m.triangles[2]];
			return Vector3.Cross(b - a, c - a).z;
		}

		[Fact]
		public void MeshHelperQuadsFaceForwardOrFlippedOverTheirRect()
		{
			Mesh unit = MeshHelper.QuadXY(false);
			Assert.True(Winding(unit) > 0);
			Assert.True(Winding(MeshHelper.QuadXY(true)) < 0);
			Near(new Vector3(-0.5f, -0.5f, 0), unit.vertices[0]);
			Near(new Vector3(0.5f, 0.5f, 0), unit.vertices[2]);

			// The Rect form runs from its corner (2, 3) to (2 + 4, 3 + 5); uv[2] is (1, 1), and
			// the normals point along +z even when flipped.
			Mesh quad = MeshHelper.QuadXY(new Rect(2, 3, 4, 5), true);
			Assert.True(Winding(quad) < 0);
			Near(new Vector3(2, 3, 0), quad.vertices[0]);
			Near(new Vector3(6, 8, 0), quad.vertices[2]);
			Near(new Vector3(1, 1, 0), (Vector3)quad.uv[2]);
			Near(new Vector3(0, 0, 1), quad.normals[3]);
		}

		[Fact]
		public void SpriteManagerSlicesFromTheBottomOrFromTheTop()
		{
			Fresh();
			SpriteManager sm = new GameObject("sm").AddComponent<SpriteManager>();
			Texture2D sheet = new Texture2D(4, 4) { name = "sheet" };
			Color[] pixels = new Color[16];
			// Each pixel encodes its place: red is the column and green the row, both over 10,
			// with row 0 at the bottom as SetPixels fills it.
			for (int i = 0; i < 16; i++) pixels[i] = new Color(i % 4 / 10f, i / 4 / 10f, 0, 1);
			sheet.SetPixels(0, 0, 4, 4, pixels);
			sm.textures.Add(sheet);

			// Counted from the bottom, the slice at y 0 is row 0, red 0.1 and 0.2.
			Texture2D bottom = sm.Textures_SheetSlice("sheet", new Rect(1, 0, 2, 1));
			Assert.Equal(2, bottom.width);
			Near(new Color(0.1f, 0, 0, 1), bottom.GetPixels(0, 0, 1, 1)[0]);
			Near(new Color(0.2f, 0, 0, 1), bottom.GetPixels(1, 0, 1, 1)[0]);

			Texture2D top = new Texture2D(2, 1);
			// The ref form counts from the top, so y 0 is row 3, green 0.3.
			sm.Textures_SheetSlice("sheet", new Rect(1, 0, 2, 1), ref top);
			Near(new Color(0.1f, 0.3f, 0, 1), top.GetPixels(0, 0, 1, 1)[0]);
			Color[] cols = null;
			sm.Textures_SheetSlice_Color("sheet", new Rect(2, 1, 1, 2), ref cols);
			Assert.Equal(2, cols.Length);
			Near(new Color(0.2f, 0.1f, 0, 1), cols[0]);
			Near(new Color(0.2f, 0.2f, 0, 1), cols[1]);

			// An unknown sheet name gives null, and the ref form leaves the texture as it was.
			Assert.Null(sm.Textures_SheetSlice("none", new Rect(0, 0, 1, 1)));
			sm.Textures_SheetSlice("none", new Rect(0, 0, 2, 1), ref top);
			Near(new Color(0.1f, 0.3f, 0, 1), top.GetPixels(0, 0, 1, 1)[0]);
		}

		[Fact]
		public void MixBlendsOverAndAddSumsAtTheRectFromTheTop()
		{
			Color[] dest = new Color[9];
			for (int i = 0; i < 9; i++) dest[i] = new Color(0, 0, 1, 0.5f);
			Color[] source = { new Color(1, 0, 0, 0.5f), new Color(1, 0, 0, 1), new Color(0, 1, 0, 0), new Color(1, 1, 1, 0.25f) };

			// The 2×2 source goes at x 1, y 0 from the top, onto rows 1 and 2 of the bottom-up 3×3
			// array; dest[8] takes source[3]: colour 0.25 × white + 0.75 × blue = (0.25, 0.25, 1),
			// alpha 0.5 + 0.25 = 0.75, while the alpha sum of 1.5 at dest[5] is capped at 1.
			SpriteManager.Textures_Mix_Color(2, 2, 3, 3, 1, 0, ref source, ref dest);
			Near(new Color(0.5f, 0, 0.5f, 1), dest[4]);
			Near(new Color(1, 0, 0, 1), dest[5]);
			Near(new Color(0, 0, 1, 0.5f), dest[7]);
			Near(new Color(0.25f, 0.25f, 1, 0.75f), dest[8]);
			Near(new Color(0, 0, 1, 0.5f), dest[1]);
			Near(new Color(0, 0, 1, 0.5f), dest[3]);

			Color[] add = { new Color(1, 0.5f, 0, 0.8f) };
			// Add puts the pixel at x 2, y 2 from the top, dest[2], and adds its colour times its
			// alpha, 0.8 and 0.4; the second add doubles them while alpha stays at 1.
			SpriteManager.Textures_Add_Color(1, 1, 3, 3, 2, 2, ref add, ref dest);
			Near(new Color(0.8f, 0.4f, 1, 1), dest[2]);
			SpriteManager.Textures_Add_Color(1, 1, 3, 3, 2, 2, ref add, ref dest);
			Near(new Color(1.6f, 0.8f, 1, 1), dest[2]);
		}

		#endregion

		#region Scene helpers

		[Fact]
		public void FXManagerClonesTheNamedEffectAtThePointUnderItself()
		{
			Fresh();
			GameObject spark = new GameObject("Spark");
			GameObject smoke = new GameObject("Smoke");
			FXManager fx = new GameObject("fx").AddComponent<FXManager>();
			fx.referances = new List<GameObject> { spark, smoke };
			fx.transform.position = new Vector3(10, 0, 0);
			Engine.Step();

			// Make clones the effect named Smoke under the manager at the given world point, so
			// moving the manager up 5 moves the clone to (1, 7, 3), while the source object keeps
			// no parent.
			FXManager.instance.Make("Smoke", new Vector3(1, 2, 3));
			List<Transform> children = new List<Transform>();
			foreach (Transform child in fx.transform) children.Add(child);
			Transform clone = Assert.Single(children);
			Assert.Equal("Smoke(Clone)", clone.name);
			Near(new Vector3(1, 2, 3), clone.position);
			fx.transform.position = new Vector3(10, 5, 0);
			Near(new Vector3(1, 7, 3), clone.position);
			Assert.Null(smoke.transform.parent);
			Assert.Null(fx.GetByName("Fire"));
		}

		static string GuiBuffer()
		{
			return (string)typeof(GuiDebug).GetField("_buffer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		}

		[Fact]
		public void GuiDebugKeepsItsLinesWhileOnAndWipesThemPast70()
		{
			Fresh();
			GuiDebug.clear();
			GuiDebug.Log("lost");
			Assert.Equal(string.Empty, GuiBuffer());

			GuiDebug debug = new GameObject("debug").AddComponent<GuiDebug>();
			GuiDebug.Log("a");
			GuiDebug.Log("b");
			debug.enabled = false;
			GuiDebug.Log("c");
			Engine.Step();
			Assert.Equal("a\nb", GuiBuffer());

			debug.enabled = true;
			// Only a and b were kept, the lines logged with no component or with it disabled being
			// dropped; a, b and m3 to m71 then make 71 lines, and the next Log wipes them and
			// starts again from next.
			for (int i = 3; i <= 71; i++) GuiDebug.Log("m" + i);
			Assert.Equal(71, GuiBuffer().Split('\n').Length);
			GuiDebug.Log("next");
			Assert.Equal("next", GuiBuffer());
		}

		[Fact]
		public void ScreenSizeFixListsTheCamerasAndGoesToTheOrigin()
		{
			Fresh();
			new GameObject("Main").AddComponent<Camera>();
			new GameObject("Off").AddComponent<Camera>().enabled = false;
			new GameObject("Ui").AddComponent<Camera>();
			ScreenSizeFix fix = new GameObject("fix").AddComponent<ScreenSizeFix>();
			fix.transform.position = new Vector3(3, 4, 5);
			TextWriter old = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try { Engine.Step(); }
			finally { Console.SetOut(old); }

			// Only enabled cameras are listed, in the order made, and the fix moves itself from
			// (3, 4, 5) to the origin.
			Assert.Equal("CAM: Main\nCAM: Ui\n", output.ToString().Replace("\r", ""));
			Near(Vector3.zero, fix.transform.position);
		}

		#endregion
	}
}
