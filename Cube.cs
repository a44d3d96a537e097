/*
 * Drives a puzzle cube. Update runs three steps each frame, in order: the flip tween, the win
 * animation, then directional flip input. A flip composes a 45- or 90-degree turn onto a stored
 * target rotation and tweens the transform toward it. When the flip ends, the code takes the faces
 * pointing toward -z, sorts them into a row-major flat list and derives a layout from the side
 * normals. Part placement uses that flat list and layout to pick index groups from a part's maps.
 * Removing a part strips its index from every face that holds it until Parts_Remove_Complete
 * applies, discards or restores it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Cube : MonoBehaviour
{
    /// <summary>
    /// Used by Faces_FlatCompare: face centers whose world y differ by no more than this count as
    /// one row and are ordered by x instead.
    /// </summary>
    public const float VERTEX_SNAP_THRESHOLD = 0.1f;
    public const float LINE_DOT_THRESHOLD = 0.999f;
    public const float NORMALIZED_SNAP_THRESHOLD = 0.001f;

    public static int[,] TRIANGLE_INDEX = new int[,] {
        { 0, 1 }, { 1, 2 }, { 2, 0 }
    };

    /// <summary>
    /// In stage 1 of the win animation, WINNING_SPEED.Lerp of the stage ratio gives the amount the
    /// cube turns each frame.
    /// </summary>
    public static Range WINNING_SPEED = new Range(0, 1);
    /// <summary>
    /// One range per win-animation stage; a stage ends once winningTime passes its to value, so
    /// stage 0 lasts 0.5 s and stage 1 lasts 1 s, and the two entries match the winningStage &gt; 1
    /// end check.
    /// </summary>
    public static Range[] WINNING_TIME = new Range[] {
        new Range(0, 0.5f),
        new Range(0, 1),
    };

    /// <summary>
    /// Stage 0 of the win animation eases the cube toward this orientation, and the end of stage 0
    /// snaps to it.
    /// </summary>
    public static Quaternion WINNING_ROTATION = Quaternion.Euler(new Vector3(45, 45, 45));
    public static Vector3 WINNING_AXIS = new Vector3(0, 1);
    public const float FACES_FLAT_CYCLE_TIME = 0.8f;

    public GameObject cube;
    public MapCube map;
    /// <summary>
    /// Indexes WINNING_TIME while winningActive is true.
    /// </summary>
    public byte winningStage = 0;
    public bool winningActive = false;
    public float winningTime = 0;

    private bool flipping = false;
    private Quaternion flipFrom;
    /// <summary>
    /// Target of the current or last flip; each new flip is composed onto this rather than onto the
    /// transform, so it lands on the previous target plus the new turn whatever angle the transform
    /// shows.
    /// </summary>
    private Quaternion rotation = Quaternion.identity;
    private float flipTime = 0;
    /// <summary>
    /// Seconds each flip tween lasts.
    /// </summary>
    public float FLIP_TIME = 0.3f;
    /// <summary>
    /// Counted in Flip_Halt once per finished flip and cleared by Reset.
    /// </summary>
    public uint flipCount = 0;

    private bool moving = false;
    private Quaternion moveFrom;
    private Quaternion moveRotation = Quaternion.identity;
    private float moveTime = 0;

    private bool partsRemoveActive = false;
    /// <summary>
    /// -1 when no removal is pending; partsRemoveFaces keeps the faces the part was stripped from,
    /// so a cancel can add it back.
    /// </summary>
    private int partsRemoveIndex = -1;
    private List<CubeFace> partsRemoveFaces = new List<CubeFace>();

    public List<CubeSide> sides = new List<CubeSide>(6);
    /// <summary>
    /// Selected faces grouped by side: each inner list holds faces of one side in selection order,
    /// and empty lists are removed, so every inner list has a first element for
    /// Selection_GetSideStack to read.
    /// </summary>
    public List<List<CubeFace>> selected = new List<List<CubeFace>>();

    public MatchMap.Layout layout;
    /// <summary>
    /// Faces of sides pointing toward -z, in row-major order; a face's flatlIndex is its position
    /// here, and part map index groups refer to these positions.
    /// </summary>
    public List<CubeFace> facesFlat = new List<CubeFace>();
    /// <summary>
    /// Flat index of the face last passed to Faces_FlatSelect, or -1 when none; facesFlatStack
    /// holds the candidate groups, and facesFlatStackIndex picks the one applied.
    /// </summary>
    public int facesFlatFaceIndex = -1;
    private int facesFlatStackIndex = 0;
    private List<byte[]> facesFlatStack = new List<byte[]>();
    public bool isDownInPart = false;

    public void Start()
    {
        
    }

    public void Update()
    {
        // A flip started by input later in this frame gets its first tween step on the next
        // Update.
        Flip_Update();
        Level_Anim_Win_Update();
        Input_Update();
    }

    public void Init()
    {
        for (int i = 0; i < this.sides.Count; i++)
        {
            this.sides[i].Init();
        }
    }

    public void Reset()
    {
        this.flipCount = 0;
        // The transform and the stored target both go back to identity; otherwise the next flip
        // would compose onto the old target.
        this.cube.transform.rotation = Quaternion.identity;
        this.rotation = Quaternion.identity;
        this.map.Refresh();
        this.Faces_DeselectAll();
        this.Sides_Clear();
    }

    /// <summary>
    /// Builds a 45-degree turn from a direction with components of -1, 0 or 1, premultiplied so it
    /// turns about world axes. When the cube is cocked and the input is perpendicular to the cock,
    /// the cock component stands in for the missing input component. E.g. cock (1, 0) with up input
    /// (0, 1) gives AngleAxis(45, right) * AngleAxis(45, up) * rotation, the same as input (1, 1).
    /// </summary>
    public void Flip(Vector2 oDir)
    {
        if (!Player.level.cubeLocked)
        {
            Quaternion to;
            Vector2 cock = this.Sides_GetCock();
            if (cock.x != 0 && oDir.y != 0)
            {
                to = Quaternion.AngleAxis(oDir.y * 45, Vector3.right) * Quaternion.AngleAxis(cock.x * 45, Vector3.up) * this.rotation;
            }
            else if (cock.y != 0 && oDir.x != 0)
            {
                // In this branch the tilt about right uses -cock.y, and the turn about up is
                // applied last, the reverse of the first branch's order.
                to = Quaternion.AngleAxis(oDir.x * 45, Vector3.up) * Quaternion.AngleAxis(cock.y * -45, Vector3.right) * this.rotation;
            }
            else
            {
                to = Quaternion.AngleAxis(oDir.y * 45, Vector3.right) * Quaternion.AngleAxis(oDir.x * 45, Vector3.up) * this.rotation;
            }
            Flip_Start(to);
        }
    }

    /// <summary>
    /// Rolls about the forward axis by 90 degrees, or by 45 in the Face2Horizontal and Face1Skew
    /// layouts, signed by xDir; xDir -1 in Face1Skew gives -45 degrees.
    /// </summary>
    public void Flip_Bank(int xDir)
    {
        if (!Player.level.cubeLocked)
        {
            Quaternion to;
            float degrees = 90f;
            MatchMap.Layout layout = this.Sides_GetLayout();
            if (layout == MatchMap.Layout.Face2Horizontal ||
                layout == MatchMap.Layout.Face1Skew)
            {
                degrees = 45f;
            }
            degrees *= xDir;
            to = Quaternion.AngleAxis(degrees, Vector3.forward) * this.rotation;
            Flip_Start(to);
        }
    }

    public void Flip_Start(Quaternion oTo)
    {
        // A request is dropped, not queued, while a flip is running or a part is floating.
        if (this.flipping || SceneGame.instance.parts.floatingActive) { return; }
        this.rotation = oTo;
        this.flipTime = 0;
        // The tween starts from the transform's current rotation, which can differ from the
        // previous target if Rotate moved it.
        this.flipFrom = this.cube.transform.rotation;
        this.flipping = true;
        this.Particles_Poof(40f, 35f);
        AudioSource source = AudioManager.instance.Make("Move_0");
        // Pitch is picked at random between 1 and 1.5.
        source.pitch = 1 + UnityEngine.Random.value * 0.5f;
        source.Play();
    }

    public void Flip_Update()
    {
        if (this.flipping)
        {
            this.flipTime += Time.deltaTime;
            // Reaching FLIP_TIME hands over to the halt, which snaps to the exact target so a long
            // frame never overshoots; with FLIP_TIME 0.3 and flipTime 0.15, the ratio before
            // easing is 0.5.
            if (this.flipTime >= FLIP_TIME)
            {
                this.Flip_Halt();
            }
            else
            {
                Flip_Lerp(flipTime / FLIP_TIME);
            }
        }
    }

    public void Flip_Lerp(float xRatio)
    {
        float ratio = Tween.EaseIn(xRatio);
        // Both ends of the Lerp stay fixed during a flip, so the eased ratio alone sets progress;
        // the map is refreshed at every step.
        this.cube.transform.rotation = Quaternion.Lerp(this.flipFrom, this.rotation, ratio);
        this.map.Refresh();
    }

    private void Flip_Halt()
    {
        this.flipCount++;
        this.Flip_Lerp(1);
        this.flipping = false;
        // Clearing moving here also ends any Rotate tween when a flip lands.
        this.moving = false;

        if (SceneGame.instance.background.waitingToDetect)
        {
            SceneGame.instance.background.CheckInputPosition();
        }

        // When no side is cocked, the Euler angles are rounded to whole degrees to drop drift from
        // composed turns; only the transform is rounded, and the stored target is left as is.
        Vector2 cock = this.Sides_GetCock();
        if (cock.x == 0 && cock.y == 0)
        {
            this.cube.transform.eulerAngles = new Vector3(
                Mathf.Round(this.cube.transform.rotation.eulerAngles.x),
                Mathf.Round(this.cube.transform.rotation.eulerAngles.y),
                Mathf.Round(this.cube.transform.rotation.eulerAngles.z));
        }
        SceneGame.instance.Triggers_Check(LevelTrigger.Type.Flip);

        // The flat faces and layout are rebuilt only after a flip completes, so part placement
        // works against the orientation the cube rests in.
        this.Faces_ProcessFlat();
    }

    /// <summary>
    /// Picks axes the same way as Flip but in 2-degree steps, tweened through Rotate_Start and
    /// Rotate_Lerp, and never touches the stored flip target.
    /// </summary>
    public void Rotate(Vector2 oDir)
    {
        if (!Player.level.cubeLocked)
        {
            Quaternion to;
            Vector2 cock = this.Sides_GetCock();
            if (cock.x != 0 && oDir.y != 0)
            {
                to = Quaternion.AngleAxis(oDir.y * 2, Vector3.right) * Quaternion.AngleAxis(cock.x * 2, Vector3.up) * this.rotation;
            }
            else if (cock.y != 0 && oDir.x != 0)
            {
                to = Quaternion.AngleAxis(oDir.x * 2, Vector3.up) * Quaternion.AngleAxis(cock.y * -2, Vector3.right) * this.rotation;
            }
            else
            {
                to = Quaternion.AngleAxis(oDir.y * 2, Vector3.right) * Quaternion.AngleAxis(oDir.x * 2, Vector3.up) * this.rotation;
            }
            Rotate_Start(to);
        }
    }

    public void Rotate_Start(Quaternion oTo)
    {
        if (this.moving || SceneGame.instance.parts.floatingActive) { return; }
        this.moveRotation = oTo;
        this.moveTime = 0;
        this.moveFrom = this.cube.transform.rotation;
        this.moving = true;
    }

    public void Rotate_Update()
    {
        if (this.moving)
        {
            this.moveTime += Time.deltaTime;
            // At the fixed 0.3 s the flag clears without a final lerp, so the cube keeps the last
            // eased step.
            if (this.moveTime >= 0.3f)
            {
                this.moving = false;
            }
            else
            {
                Rotate_Lerp(moveTime / 0.3f);
            }
        }
    }

    public void Rotate_Lerp(float xRatio)
    {
        float ratio = Tween.EaseIn(xRatio);
        this.cube.transform.rotation = Quaternion.Lerp(this.moveFrom, this.moveRotation, ratio);
    }

    /// <summary>
    /// Reset returns the cube to identity before the flat list and layout are rebuilt, so level
    /// data is loaded onto faces in the unrotated arrangement before the map is drawn.
    /// </summary>
    public void Level_Start()
    {
        this.Reset();
        this.Faces_ProcessFlat();
        
        for (int i = 0; i < this.sides.Count; i++)
        {
            for (int i2 = 0; i2 < this.sides[i].faces.Count; i2++)
            {
                this.sides[i].faces[i2].SetLevelData();
            }
        }

        this.map.Render();
    }

    public void Level_Anim_Win()
    {
        this.winningTime = 0;
        this.winningStage = 0;
        this.winningActive = true;
    }

    private void Level_Anim_Win_Update()
    {
        if (this.winningActive)
        {
            this.winningTime += Time.deltaTime;

            // A stage ends when its time passes that stage's to value; the check comes before any
            // drawing for the frame.
            if (this.winningTime > WINNING_TIME[this.winningStage].to)
            {
                this.winningStage++;
                this.winningTime = 0;
                // After stage 1, winningStage is 2; stopping here keeps WINNING_TIME from being
                // indexed past its two entries.
                if (this.winningStage > 1)
                {
                    this.winningActive = false;
                    // Level index 47 opens the game-complete dialog; the completion key, the
                    // achievement and the two tracked pages run only while the key is still 0.
                    if (Player.levelIndex == 47)
                    {
                        if (PlayerPrefs.GetInt(Player.KEY_GAME_COMPLETE) == 0)
                        {
                            PlayerPrefs.SetInt(Player.KEY_GAME_COMPLETE, 1);
                            GameCenterUtil.SaveAchievement("YOUR_WINTER_COMPLETE_ACHIEVEMENT_ID");
                            GAUtil.TrackPage("game/winter/complete");
                            GAUtil.TrackPage("game/complete");
                        }
                        DialogManager.instance.Make("dialogGameComplete", typeof(Dialog_GameComplete), null);
                    }
                    else
                    {
                        DialogManager.instance.Make("dialogLevelComplete", typeof(Dialog_LevelComplete), null);
                    }
                }
                else
                {
                    // Leaving stage 0 snaps the cube to WINNING_ROTATION, so stage 1 spins from an
                    // exact orientation.
                    this.Level_Anim_Win_Lerp_Reset(1);
                }
            }
            else
            {
                if (this.winningStage == 0)
                {
                    this.Level_Anim_Win_Lerp_Reset(WINNING_TIME[this.winningStage].Ratio(this.winningTime));
                }
                else if (this.winningStage == 1)
                {
                    this.Level_Anim_Win_Lerp_SpinOut(WINNING_TIME[this.winningStage].Ratio(this.winningTime));
                }
            }
        }
    }

    private IEnumerator ShowLevelComplete()
    {
        yield return new WaitForSeconds(1);
        DialogManager.instance.Make("dialogLevelComplete", typeof(Dialog_LevelComplete), null);
    }

    private void Level_Anim_Win_Lerp_Reset(float xRatio)
    {
        // The Lerp starts from the transform's current rotation rather than a fixed start, so each
        // frame closes a share of the remaining gap; the sine eases that share, e.g. xRatio 0.5
        // gives sin(pi/4), about 0.71.
        float ratio = Mathf.Sin(xRatio * Mathf.PI/2);
        this.cube.transform.rotation = Quaternion.Lerp(this.cube.transform.rotation, WINNING_ROTATION, ratio);
    }

    private void Level_Anim_Win_Lerp_SpinOut(float xRatio)
    {
        float ratio = WINNING_SPEED.Lerp(xRatio);
        // Each frame adds a turn sized by WINNING_SPEED, so the spin speed follows the stage
        // ratio.
        this.cube.transform.RotateAround(WINNING_AXIS, ratio);
    }

    public void Sides_Clear()
    {
        for (int i = 0; i < this.sides.Count; i++)
        {
            this.sides[i].Reset();
        }
        // A fresh list replaces the selection groups; faces keep their own selected flags and
        // stack indexes.
        this.selected = new List<List<CubeFace>>();
    }

    /// <summary>
    /// Reports a tilt as a 2D vector with components -1, 0 or 1. Each normal is scaled by 10 and
    /// rounded, so a component of about 0.707 reads as 7. A side whose x or y is ±7, with the other
    /// 0 and z positive, sets the result to x/7, y/7; e.g. normal (0, -0.707, 0.707) gives (0, -1).
    /// A later matching side overwrites an earlier one. A side with any component of +10 stops the
    /// scan and forces zero.
    /// </summary>
    public Vector2 Sides_GetCock()
    {
        int i;
        Vector3 normal;
        bool none = true;
        Vector2 cock = new Vector2();

        for (i = 0; i < this.sides.Count; i++)
        {
            normal = this.sides[i].normal;
            normal.x = Mathf.Round(normal.x * 10);
            normal.y = Mathf.Round(normal.y * 10);
            normal.z = Mathf.Round(normal.z * 10);
            if (normal.x == 10 ||
                normal.y == 10 ||
                normal.z == 10)
            {
                none = false;
                break;
            }

            if ((normal.x == 0 && Mathf.Abs(normal.y) == 7 && normal.z > 0) ||
                (Mathf.Abs(normal.x) == 7 && normal.y == 0 && normal.z > 0))
            {
                cock.x = normal.x/7;
                cock.y = normal.y/7;
            }
        }

        if (!none)
        {
            cock.x = 0;
            cock.y = 0;
        }

        return cock;
    }

    public MatchMap.Layout Sides_GetLayout()
    {
        int i;
        Vector3 normal;

        // Face1 is the fallback when no side is cocked and no side has two components at ±7.
        MatchMap.Layout layout = MatchMap.Layout.Face1;
        
        Vector2 cock = this.Sides_GetCock();

        // Each cock direction maps to one of the four Face3 layouts.
        if (cock.x == 1)
        {
            layout = MatchMap.Layout.Face3Left;
        }
        else if (cock.x == -1)
        {
            layout = MatchMap.Layout.Face3Right;
        }
        else if (cock.y == -1)
        {
            layout = MatchMap.Layout.Face3Up;
        }
        else if (cock.y == 1)
        {
            layout = MatchMap.Layout.Face3Down;
        }
        else
        {
            // The first side with two components at ±7 decides between the horizontal, vertical
            // and skew layouts.
            for (i = 0; i < this.sides.Count; i ++)
            {
                normal = this.sides[i].normal;
                normal.x = Mathf.Round(normal.x * 10);
                normal.y = Mathf.Round(normal.y * 10);
                normal.z = Mathf.Round(normal.z * 10);

                if (Mathf.Abs(normal.x) == 7 && Mathf.Abs(normal.z) == 7)
                {
                    layout = MatchMap.Layout.Face2Horizontal;
                    break;
                }
                else if (Mathf.Abs(normal.y) == 7 && Mathf.Abs(normal.z) == 7)
                {
                    layout = MatchMap.Layout.Face2Vertical;
                    break;
                }
                else if (Mathf.Abs(normal.x) == 7 && Mathf.Abs(normal.y) == 7)
                {
                    layout = MatchMap.Layout.Face1Skew;
                    break;
                }
            }
        }
        
        return layout;
    }

    /// <summary>
    /// Finds the group whose first face shares oFace's side, or returns -1; this depends on groups
    /// never being empty.
    /// </summary>
    public int Selection_GetSideStack(CubeFace oFace)
    {
        int stackIndex = -1;
        for (int i = 0; i < this.selected.Count; i++)
        {
            if (this.selected[i][0].side == oFace.side)
            {
                stackIndex = i;
                break;
            }
        }
        return stackIndex;
    }
    
    public void Parts_Remove_Start(CubeFace oFace)
    {
        // The last entry of partIndexes is the part taken off.
        this.partsRemoveIndex = oFace.partIndexes[oFace.partIndexes.Count - 1];
        this.partsRemoveFaces = this.Parts_GetFaces(this.partsRemoveIndex);
        // The part is stripped from every face that holds it, not only oFace, and those faces are
        // kept so a cancel can restore it.
        for (int i = 0; i < this.partsRemoveFaces.Count; i++)
        {
            this.partsRemoveFaces[i].Parts_Remove(this.partsRemoveIndex);
        }
        this.Faces_Render();

        // partsRemoveActive is set only here; Cancel and Complete do nothing until it is.
        SceneGame.instance.parts.Floating_Start(this.partsRemoveIndex);
        this.partsRemoveActive = true;
    }

    public void Parts_Remove_Cancel()
    {
        if (this.partsRemoveActive)
        {
            for (int i = 0; i < this.partsRemoveFaces.Count; i++)
            {
                this.partsRemoveFaces[i].Parts_Add(this.partsRemoveIndex);
            }

            SceneGame.instance.parts.Floating_Halt(false);

            this.partsRemoveFaces.Clear();
            this.partsRemoveActive = false;
            this.partsRemoveIndex = -1;
        }
    }

    public void Parts_Remove_Complete()
    {
        if (this.partsRemoveActive)
        {
            // Rectangle per device type, in Input.mousePosition pixels; on IPAD it spans x 191 to
            // 579 and y 329 to 717.
            Rect sideRect = ScreenUtil.type == ScreenUtil.IPHONE ? new Rect(70, 152, 183, 183) :
                ScreenUtil.type == ScreenUtil.IPHONE_4 ? new Rect(140, 304, 366, 366) :
                ScreenUtil.type == ScreenUtil.IPAD ? new Rect(191, 329, 388, 388) :
                new Rect(382, 658, 776, 776);
            // Three outcomes: with faces selected, the floating part is applied to them; released
            // outside the rectangle, the part is halted with true and its faces stay without it;
            // released inside with no selection, the removal is cancelled and the part goes back
            // onto its faces.
            if (this.Faces_GetSelected().Count > 0)
            {
                SceneGame.instance.parts.Floating_ApplySelected();
                SceneGame.instance.parts.Floating_Halt(false);

                this.partsRemoveFaces.Clear();
                this.partsRemoveActive = false;
                this.partsRemoveIndex = -1;
            }
            else if (!sideRect.Contains(Input.mousePosition))
            {
                SceneGame.instance.parts.Floating_Halt(true);

                this.partsRemoveFaces.Clear();
                this.partsRemoveActive = false;
                this.partsRemoveIndex = -1;
            }
            else
            {
                this.Parts_Remove_Cancel();
            }
        }
    }

    /// <summary>
    /// Scans every face of every side; returns an empty list when no face holds the index.
    /// </summary>
    public List<CubeFace> Parts_GetFaces(int xPartIndex)
    {
        int i, i2;
        List<CubeFace> faces = new List<CubeFace>();

        for (i = 0; i < this.sides.Count; i++)
        {
            for (i2 = 0; i2 < this.sides[i].faces.Count; i2++)
            {
                if (this.sides[i].faces[i2].partIndexes.Contains(xPartIndex))
                {
                    faces.Add(this.sides[i].faces[i2]);
                }
            }
        }
        return faces;
    }

    public void Faces_DeselectAll()
    {
        List<CubeFace> faces = this.Faces_GetSelected();
        if (faces.Count > 0)
        {
            // Clears only the selected flags; the side groups in selected are left to Faces_Select
            // or Sides_Clear.
            this.Faces_SetSelect(faces, false);
        }
    }

    public List<CubeFace> Faces_GetSelected()
    {
        int i;
        List<CubeFace> faces = new List<CubeFace>();
        for (i = 0; i < this.sides.Count; i++)
        {
            faces.AddRange(this.sides[i].Faces_GetSelected());
        }
        return faces;
    }

    public void Faces_SetSelect(List<CubeFace> aFaces, bool xSelected)
    {
        for (int i = 0; i < aFaces.Count; i++)
        {
            aFaces[i].selected = xSelected;
        }
    }

    /// <summary>
    /// Reads oFace.selected to decide, so the flag must be set before the call. A selected face
    /// joins the group for its side, or starts a new group at the end, and stores that group's
    /// index in selectedStackIndex.
    /// </summary>
    public void Faces_Select(CubeFace oFace, bool xRender)
    {
        int i, i2;
        if (oFace.selected)
        {
            if (this.selected.Count > 0)
            {
                int stackIndex = this.Selection_GetSideStack(oFace);
                if (stackIndex == -1)
                {
                    List<CubeFace> selection = new List<CubeFace>();
                    selection.Add(oFace);
                    this.selected.Add(selection);
                }
                else
                {
                    this.selected[stackIndex].Add(oFace);
                }
            }
            else
            {
                List<CubeFace> selection = new List<CubeFace>();
                selection.Add(oFace);
                this.selected.Add(selection);
            }
            oFace.selectedStackIndex = this.Selection_GetSideStack(oFace);
        }
        else
        {
            oFace.selectedStackIndex = -1;
            // Deselecting removes the face from every group and drops groups left empty. It then
            // renumbers every face's selectedStackIndex, because removing a group shifts the
            // groups after it.
            for (i = 0; i < this.selected.Count; ++i)
            {
                this.selected[i].Remove(oFace);
            }
            for (i = 0; i < this.selected.Count; ++i)
            {
                if (this.selected[i].Count == 0)
                {
                    this.selected.RemoveAt(i);
                    // Stepping i back keeps the group that slid into slot i from being skipped.
                    i--;
                }
            }
            for (i = 0; i < this.selected.Count; ++i)
            {
                for (i2 = 0; i2 < this.selected[i].Count; i2++)
                {
                    this.selected[i][i2].selectedStackIndex = i;
                }
            }
        }

        if (xRender)
        {
            this.Faces_Render();
        }
    }

    public void Faces_Render()
    {
        for (int i = 0; i < this.sides.Count; i++)
        {
            this.sides[i].Faces_Render();
        }
    }

    /// <summary>
    /// Adds the part index to every selected face and flashes them, then deselects through
    /// Faces_FlatDragOff.
    /// </summary>
    public void Faces_ApplySelected(int xPartIndex)
    {
        int i;
        bool correct = true;
        List<CubeFace> selected = this.Faces_GetSelected();
        for (i = 0; i < selected.Count; i++)
        {
            selected[i].Parts_Add(xPartIndex);
            correct &= Game.Colors_ValueFromIndex(this.map.sides[selected[i].side.index].faces[selected[i].index].colorIndex) == selected[i].color;
        }

        for (i = 0; i < selected.Count; i++)
        {
            selected[i].Parts_Flash();
        }

        SceneGame.instance.cube.Faces_FlatDragOff();
    }

    /// <summary>
    /// Compares each face's color with the map color at the same side and face indices, so the
    /// map's sides and faces must line up with this cube's; every face is checked, with no early
    /// exit.
    /// </summary>
    public bool Faces_CheckMapMatch()
    {
        int i, i2;
        bool match = true;

        for (i = 0; i < this.sides.Count; i++)
        {
            for (i2 = 0; i2 < this.sides[i].faces.Count; i2++)
            {
                if (this.sides[i].faces[i2].color != Game.Colors_ValueFromIndex(this.map.sides[i].faces[i2].colorIndex))
                {
                    match = false;
                }
            }
        }
        return match;
    }

    public bool Faces_IsOver()
    {
        int i, i2;
        bool over = false;
        for (i = 0; i < this.sides.Count; i++)
        {
            for (i2 = 0; i2 < this.sides[i].faces.Count; i2++)
            {
                // True if any face on any side reports over.
                over |= this.sides[i].faces[i2].over;
            }
        }
        return over;
    }

    private void Faces_ProcessFlat()
    {
        this.facesFlat = this.Faces_GetFlat();
        for (int i = 0; i < this.facesFlat.Count; i++)
        {
            // Each face stores its position in the flat list, which is the index part maps use.
            this.facesFlat[i].flatlIndex = i;
        }

        this.layout = this.Sides_GetLayout();
    }

    private List<CubeFace> Faces_GetFlat()
    {
        int i;
        List<CubeFace> flat = new List<CubeFace>();
        for (i = 0; i < this.sides.Count; i++)
        {
            // A side counts as flat when its normal points toward -z by more than
            // CubeFace.DOT_THRESHOLD, and then all of its faces are taken.
            if (Vector3.Dot(this.sides[i].normal, Vector3.back) > CubeFace.DOT_THRESHOLD)
            {
                flat.AddRange(this.sides[i].faces);
            }
        }

        flat.Sort(Faces_FlatCompare);
        return flat;
    }

    /// <summary>
    /// Nulls sort first, then rows from top to bottom by world y of each face center, then left to
    /// right by x. Centers whose y differ by 0.1 or less count as one row: y 1.00 and 0.95 compare
    /// by x, while 1.00 and 0.85 put the first face ahead.
    /// </summary>
    private int Faces_FlatCompare(CubeFace oEnt1, CubeFace oEnt2)
    {
        if (oEnt1 == null)
        {
            if (oEnt2 == null)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        if (oEnt2 == null)
        {
            return 1;
        }

        int c = 0;

        Vector3 pos1 = oEnt1.transform.TransformPoint(oEnt1.center);
        Vector3 pos2 = oEnt2.transform.TransformPoint(oEnt2.center);
        if (System.Math.Abs(pos1.y - pos2.y) > VERTEX_SNAP_THRESHOLD)
        {
            c = pos2.y.CompareTo(pos1.y);
        }
        if (c == 0)
        {
            c = pos1.x.CompareTo(pos2.x);
        }

        return c;
    }

    /// <summary>
    /// Orders index groups by length, shortest first, with nulls first.
    /// </summary>
    private int Faces_FlatStack_Compare(byte[] oEnt1, byte[] oEnt2)
    {
        if (oEnt1 == null)
        {
            if (oEnt2 == null)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        if (oEnt2 == null)
        {
            return 1;
        }
        return oEnt1.Length.CompareTo(oEnt2.Length);
    }

    /// <summary>
    /// Builds candidate groups of flat indexes for placing pPart over pFace and selects the first
    /// one. index is -1 when pFace is not in the flat list, and then no group matches.
    /// </summary>
    public void Faces_FlatSelect(CubeFace pFace, Part pPart)
    {
        int i, i2 , i3;
        int mapIndex = -1;
        this.facesFlatStack.Clear();

        int index = this.facesFlat.IndexOf(pFace);

        // A map is skipped unless its material is Universal or the part's own. The first kept map
        // with the current layout and a group containing index supplies every such group, and the
        // search stops there.
        for (i = 0; i < pPart.definition.maps.Length; i++)
        {
            if (pPart.definition.maps[i].material != Part.PartMaterial.Universal &&
                pPart.definition.maps[i].material != pPart.material)
            {
                continue;
            }

            if (pPart.definition.maps[i].layout == this.layout)
            {
                for (i2 = 0; i2 < pPart.definition.maps[i].indexes.Length; i2++)
                {
                    for (i3 = 0; i3 < pPart.definition.maps[i].indexes[i2].Length; i3++)
                    {
                        if (pPart.definition.maps[i].indexes[i2][i3] == index)
                        {
                            this.facesFlatStack.Add(pPart.definition.maps[i].indexes[i2]);
                            mapIndex = i;
                            // break leaves only the inner loop, so each containing group is added
                            // once and the scan goes on to the map's other groups.
                            break;
                        }
                    }
                }
            }
            if (mapIndex >= 0)
            {
                break;
            }
        }

        // For a part whose material is not 0, groups touching a face with a nonzero color are
        // dropped; i steps back after RemoveAt so the next group is still checked.
        if (this.facesFlatStack.Count > 0 && pPart.material != 0)
        {
            for (i = 0; i < this.facesFlatStack.Count; i++)
            {
                for (i2 = 0; i2 < this.facesFlatStack[i].Length; i2++)
                {
                    if (this.facesFlat[this.facesFlatStack[i][i2]].color != Vector3.zero)
                    {
                        this.facesFlatStack.RemoveAt(i);
                        i--;
                        break;
                    }
                }
            }
        }

        if (this.facesFlatStack.Count > 0)
        {
            this.facesFlatStack.Sort(Faces_FlatStack_Compare);

            // With centerException and several candidates, a pointer within 5 world units of the
            // cube position in both x and y reverses the order, so the largest group comes first;
            // e.g. groups of 1 and 4 faces near the center select the 4-face group.
            if (pPart.definition.maps[mapIndex].centerException && this.facesFlatStack.Count > 1)
            {
                Vector3 pos = SceneGame.instance.camera.ScreenToWorldPoint(Input.mousePosition);
                pos -= this.cube.transform.position;
                if (Mathf.Abs(pos.x) < 5 && Mathf.Abs(pos.y) < 5)
                {
                    this.facesFlatStack.Reverse();
                }
            }
            this.facesFlatStackIndex = 0;

            this.facesFlatFaceIndex = index;

            this.Faces_FlatSelect_Do(pPart);
        }
    }

    public void Faces_FlatDragOff()
    {
        // Acts only when side groups exist, so faces flagged only through Faces_FlatSelect_Do stay
        // selected while selected is empty.
        if (SceneGame.instance.cube.selected.Count > 0)
        {
            this.Faces_DeselectAll();
            this.facesFlatFaceIndex = -1;
            this.facesFlatStackIndex = 0;
        }
    }

    /// <summary>
    /// Deselects everything, then marks the current group's faces selected with the part's color
    /// index. It sets those fields only and does not call Faces_Select, so selected is not updated
    /// here. facesFlatStack must not be empty.
    /// </summary>
    public void Faces_FlatSelect_Do(Part pPart)
    {
        this.Faces_DeselectAll();
        for (int i = 0; i < this.facesFlatStack[this.facesFlatStackIndex].Length; i++)
        {
            this.facesFlat[this.facesFlatStack[this.facesFlatStackIndex][i]].selectedColorIndex = pPart.colorIndex;
            this.facesFlat[this.facesFlatStack[this.facesFlatStackIndex][i]].selected = true;
        }
    }

    /// <summary>
    /// Pushes particles away from the cube in the xy plane, strongest at the cube and fading to
    /// nothing at xArea. With power 40 and area 35, a particle 14 units away gets ratio 0.6, so 24
    /// is added to its outward velocity and 1.2 to its angular velocity; at 35 units or more
    /// nothing changes.
    /// </summary>
    public void Particles_Poof(float xPower, float xArea)
    {
        ParticleEmitter emit = SceneGame.instance.particles.particleEmitter;

        Particle[] particles = emit.particles;

        for (int i = 0; i < particles.Length; ++i)
        {
            Vector3 pos = particles[i].position - this.cube.transform.position;
            // z is zeroed so depth does not count toward the distance.
            pos.z = 0;
            float ratio = 1 - (Mathf.Clamp(pos.magnitude, 0, xArea) / xArea);
            pos.Normalize();
            if (ratio > 0)
            {
                particles[i].velocity += pos * ratio * xPower;
                particles[i].angularVelocity += ratio * 2;
            }
        }
        
        // Assigning the array back applies the edits to the emitter.
        emit.particles = particles;
    }

    private void Input_Update()
    {
        // At most one flip per frame; up wins over down, then left, then right.
        if (SceneGame.inputFlipUp.pressed)
        {
            Flip(new Vector2(0, 1));
        }
        else if (SceneGame.inputFlipDown.pressed)
        {
            Flip(new Vector2(0, -1));
        }
        else if (SceneGame.inputFlipLeft.pressed)
        {
            Flip(new Vector2(-1, 0));
        }
        else if (SceneGame.inputFlipRight.pressed)
        {
            Flip(new Vector2(1, 0));
        }
    }
}
