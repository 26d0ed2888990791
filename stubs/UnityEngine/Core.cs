// Stand-in for the Unity engine: maths, time, input, random numbers, camera, sprites, sound and saved settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s here, whereas Unity's deltaTime is the measured length
        /// of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float time => (float)Player.now;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static float Range(float min, float max) => min + (max - min) * random.Next(16777217) / 16777216f;
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public enum KeyCode { Space }

    // The host has one button: the mouse button and the space bar go down and up with it.
    public static class Input
    {
        static bool held, wasHeld;
        internal static void Next(bool button) { wasHeld = held; held = button; }
        public static bool GetMouseButtonDown(int button) => held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => !held && wasHeld;
        public static bool GetKeyDown(KeyCode key) => held && !wasHeld;
        public static bool GetKeyUp(KeyCode key) => !held && wasHeld;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1920, pixelHeight = 1080;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// Only an orthographic camera is handled and its rotation is ignored, unlike Unity, which
        /// also projects through perspective cameras; with size 10 and 1920×1080, world x 0 maps to
        /// pixel x 960.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float halfWidth = orthographicSize * pixelWidth / pixelHeight;
            return new Vector3((p.x - c.x + halfWidth) / (2 * halfWidth) * pixelWidth,
                (p.y - c.y + orthographicSize) / (2 * orthographicSize) * pixelHeight, p.z - c.z);
        }
    }

    public static class Application
    {
        public static void Quit() { Player.Quit = true; }
    }

    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");

        static Dictionary<string, int> Read()
        {
            if (!File.Exists(path)) return new Dictionary<string, int>();
            return File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    // Art is not here: a sprite or an animator controller is a name.
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Component
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public class CanvasGroup : Component
    {
        float value = 1;
        public float alpha { get => value; set => this.value = Math.Clamp(value, 0, 1); }
    }

    public class AudioSource : Component
    {
        public bool mute;
        /// <summary>
        /// Prints a Sound: line instead of playing audio, and a muted source still prints, marked
        /// muted.
        /// </summary>
        public void Play() { Console.WriteLine("Sound: " + gameObject.name + (mute ? " (muted)" : "")); }
    }
}
