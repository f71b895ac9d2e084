/*
 * Builds the sample scene in code: each loose component on objects of its own, wired as a scene
 * would hold them, with private serialized fields set as the inspector sets them.
 */
using System.Reflection;
using BrataVex.CasualGame;
using GarriVel;
using PointAndClick;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using static Player.SceneBuilder;

namespace Player
{
    public static class SampleScene
    {
        /// <summary>
        /// Finds the field whether it is public or private. For an unknown name, GetField returns
        /// null and SetValue throws NullReferenceException, which Program.Run does not catch.
        /// </summary>
        static void SetField(object target, string name, object value) =>
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

        public static void Build()
        {
            var es = New("EventSystem");
            es.AddComponent<EventSystem>();
            es.AddComponent<StandaloneInputModule>();
            // The ObjectGrids come before the canvas with the grids, so that a grid they hit shows
            // red in the same frame.
            var free = New("ObjectGridOverFree").AddComponent<ObjectGrid>();
            free.Activate = true;
            var held = New("ObjectGridOverHeld").AddComponent<ObjectGrid>();
            held.Activate = true;
            // The second ObjectGrid is at x = 3, over the second MapGrid below, and the first
            // stays at x = 0, over the first.
            held.transform.position = new Vector3(3, 0, 0);
            var canvas = New("Canvas", null, true).AddComponent<Canvas>().transform;

            var sample = Add<DropdownSample>("DropdownSample", canvas);
            var dropdown = Add<TMP_Dropdown>("Dropdown", sample.transform);
            var placeholder = Add<TMP_Dropdown>("PlaceholderDropdown", sample.transform);
            // This dropdown starts at -1, while Dropdown keeps its default value.
            placeholder.value = -1;
            SetField(sample, "text", Add<TextMeshProUGUI>("Result", sample.transform));
            SetField(sample, "dropdownWithoutPlaceholder", dropdown);
            SetField(sample, "dropdownWithPlaceholder", placeholder);
            var button = Button<BasicButton>("Button", sample.transform);
            // The click is wired straight to OnButtonClick, as a listener set in a scene would be.
            button.Actiavte += sample.OnButtonClick;

            Add<TMP_InputField>("DigitInput", canvas).inputValidator = ScriptableObject.CreateInstance<TMP_DigitValidator>();
            Add<TMP_InputField>("PhoneInput", canvas).inputValidator = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();

            var panel = Add<PanelCasualGame>("Panel", canvas);
            SetField(panel, "otherPanels", new[] { New("OtherPanel1", canvas, true), New("OtherPanel2", canvas, true) });

            New("Character").AddComponent<Simple_Char_Move>();
            var animated = New("AnimatedObject");
            // AnimatedObject carries a one-second clip. StillObject has AnimationEndDestroy with
            // no Animation at all.
            animated.AddComponent<Animation>().clip = new AnimationClip { name = "Fade", length = 1 };
            animated.AddComponent<AnimationEndDestroy>();
            New("StillObject").AddComponent<AnimationEndDestroy>();

            var group = Add<MapGridGroup>("MapGridGroup", canvas);
            for (int i = 0; i < 2; i++)
            {
                // Each MapGrid gets a BoxCollider2D so the 2D raycast can hit it, and grid i sits
                // at x = 3 * i.
                var grid = Add<Image>("MapGrid", group.transform).gameObject.AddComponent<MapGrid>();
                grid.gameObject.AddComponent<BoxCollider2D>();
                grid.transform.position = new Vector3(3 * i, 0, 0);
            }
            // The disabled holder becomes the set object of the second grid, at x = 3. The grid
            // under ObjectGridOverHeld therefore holds an object, and the one under
            // ObjectGridOverFree holds none.
            var holder = New("Holder").AddComponent<GridSystemManager>();
            holder.enabled = false;
            group.transform.GetChild(1).GetComponent<MapGrid>().SetObject = holder;

            var iso = New("Isometric_GridManager").AddComponent<Isometric_GridManager>();
            // The tilemap is a child of the grid manager, and SelectTile is a placeholder that
            // Show prints as "SelectTile".
            iso.map = New("Tilemap", iso.transform).AddComponent<Tilemap>();
            iso.SelectTile = PlaceholderTile("SelectTile");
        }
    }
}
