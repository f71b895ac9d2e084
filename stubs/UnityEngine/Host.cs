/*
 * Stand-in for Unity: the controls that Unity's editor and player own, kept in this one class.
 * The host resets the scene, turns objects into prefabs, presses Play, runs frames, sets the
 * screen, the mouse, the axes and typed text, clicks UI objects through their EventSystems
 * handlers and wires persistent event listeners as the inspector would.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Exceptions thrown by callbacks and handlers, which Unity logs and goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested { get; internal set; }
        public static bool Playing => Scene.s_Playing;
        public static string DataPath { get => Application.s_DataPath; set => Application.s_DataPath = value; }
        public static string PersistentDataPath { get => Application.s_PersistentDataPath; set => Application.s_PersistentDataPath = value; }

        /// <summary>Starts an empty scene in edit mode.</summary>
        public static void Reset()
        {
            Scene.s_Objects.Clear();
            Scene.s_PendingDestroy.Clear();
            Scene.s_Playing = false;
            Exceptions.Clear();
            QuitRequested = false;
            EventSystem.current = null;
            Time.deltaTime = 0;
            Input.Reset();
            Screen.width = 1920;
            Screen.height = 1080;
        }

        /// <summary>Takes the object out of the scene as a prefab template.</summary>
        public static GameObject MakePrefab(GameObject root)
        {
            Scene.SetInScene(root, false);
            return root;
        }

        public static void Play() => Scene.Play();

        public static void Frame(float seconds = 0.1f)
        {
            Time.deltaTime = seconds;
            Scene.Frame();
            Input.EndFrame();
        }

        /// <summary>Carries out the destroys asked for since the last frame.</summary>
        public static void EndCommand() => Scene.FlushDestroys();

        public static IReadOnlyList<GameObject> Roots => Scene.Roots();

        /// <summary>The tiles of the map and their cells, as the editor's tile palette lists them.</summary>
        public static IReadOnlyDictionary<Vector3Int, Tilemaps.TileBase> Tiles(Tilemaps.Tilemap map) => map.m_Tiles;

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetMouse(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            EventSystem.s_PointerOverUI = false;
        }

        public static void Press()
        {
            Input.s_Held = Input.s_Down = true;
        }

        public static void Release() => Input.s_Held = false;

        public static void SetAxis(string name, float value) => Input.s_Axes[name] = value;

        /// <summary>
        /// The pointer enters, goes down and goes up on the object, each event sent to the first
        /// object from it upward that handles it; a CanvasGroup that blocks no raycasts lets nothing
        /// through. The pointer then stays over UI.
        /// </summary>
        public static void Click(GameObject target)
        {
            EventSystem.s_PointerOverUI = true;
            for (var t = target.transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group && !group.blocksRaycasts)
                    return;
            }
            var data = new PointerEventData(EventSystem.current);
            Execute<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
            Execute<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            Execute<IPointerUpHandler>(target, h => h.OnPointerUp(data));
        }

        static void Execute<T>(GameObject target, Action<T> send)
        {
            for (var t = target.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.m_Components.OfType<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
                if (handlers.Count == 0)
                    continue;
                foreach (var h in handlers)
                {
                    try
                    {
                        send(h);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                return;
            }
        }

        /// <summary>Types the text into the field a character at a time, through its validator.</summary>
        public static void Type(TMP_InputField field, string text)
        {
            foreach (char ch in text)
            {
                string s = field.text;
                int pos = field.caretPosition;
                if (field.inputValidator != null)
                    field.inputValidator.Validate(ref s, ref pos, ch);
                else
                {
                    s += ch;
                    pos++;
                }
                field.text = s;
                field.caretPosition = pos;
            }
        }

        /// <summary>Adds a listener that is kept with the object and follows it into copies.</summary>
        public static void AddPersistentListener(UnityEventBase unityEvent, Object target, string methodName)
        {
            unityEvent.m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        }
    }
}
