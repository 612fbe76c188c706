using System;
using Steamworks;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Does the engine's and the game's part: unlocks two achievements and runs the frames at 60 per
    /// second, printing what is on the screen at a few moments.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            ZallarexToastSystem.Show("First Win", "Win your first match.", "ACH_FIRST_WIN");
            // Sixty frames of 1/60 s each, so the second pop-up is shown at 1 s of engine time.
            Run(1f);
            ZallarexToastSystem.Show("Explorer", "Visit every zone.", "ACH_EXPLORER");
            Run(0.5f);
            Print("1.5 s, both pop-ups in place");
            Run(3.5f);
            Print("5 s, the first has left");
            Run(1f);
            Print("6 s, the end");
        }

        private static void Run(float seconds)
        {
            // Counts frames rather than summing time: 1 s gives 60 frames and 0.5 s gives 30.
            for (int frame = 0; frame < seconds * 60; frame++)
                EngineLoop.RunFrame(1f / 60);
        }

        private static void Print(string moment)
        {
            Console.WriteLine(moment + ":");
            Text[] texts = Object.FindObjectsOfType<Text>();
            AudioSource[] sounds = Object.FindObjectsOfType<AudioSource>();

            foreach (Text text in texts)
            {
                RectTransform panel = (RectTransform)text.transform.parent;
                // Takes the panel's first child as the icon holder, so a panel without one would
                // throw here.
                Sprite icon = panel.children[0].GetComponent<Image>().sprite;
                Console.WriteLine("  pop-up at (" + panel.anchoredPosition.x + ", " + panel.anchoredPosition.y + "), icon "
                    + (icon == null ? "none" : icon.rect.width + "x" + icon.rect.height) + ", text: " + text.text.Replace("\n", " / "));
            }

            foreach (AudioSource sound in sounds)
                Console.WriteLine("  achievement sound playing, clip " + sound.clip.length + " s");

            // Prints this only when neither a pop-up nor its sound is left.
            if (texts.Length + sounds.Length == 0)
                Console.WriteLine("  nothing on the screen");
        }
    }
}
