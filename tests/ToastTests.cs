using System;
using System.IO;
using Steamworks;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    // The pop-up system is one per process, so each test runs frames until its pop-ups are gone.
    public class ToastTests
    {
        private static void Run(float seconds)
        {
            for (int frame = 0; frame < seconds * 60; frame++)
                EngineLoop.RunFrame(1f / 60);
        }

        private static RectTransform Panel(Text text)
        {
            return (RectTransform)text.transform.parent;
        }

        [Fact]
        public void PopUpsSlideInStackAndCloseTheGap()
        {
            // The second test shows that files are found from the current directory, so each test
            // starts from the build output.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            ZallarexToastSystem.Show("First Win", "Win a match.", "ACH_FIRST_WIN");
            Run(1f);
            // A scene load between the two pop-ups checks that the first one survives it.
            EngineLoop.LoadScene();
            ZallarexToastSystem.Show("Explorer", "Visit every zone.", "ACH_NO_ICON");
            Run(0.4f);

            Text[] texts = Object.FindObjectsOfType<Text>();
            Assert.Equal(2, texts.Length);
            // The older pop-up sits lowest, and each newer one is 120 units higher.
            Assert.Equal(new Vector2(-20, 20), Panel(texts[0]).anchoredPosition);
            Assert.Equal(new Vector2(-20, 140), Panel(texts[1]).anchoredPosition);
            Assert.Contains("ACHIEVEMENT UNLOCKED", texts[0].text);
            Assert.Contains("First Win", texts[0].text);
            Assert.Contains("Visit every zone.", texts[1].text);
            Assert.Equal(64, Panel(texts[0]).children[0].GetComponent<Image>().sprite.rect.width);
            Assert.Null(Panel(texts[1]).children[0].GetComponent<Image>().sprite);

            // By 4.8 s the first pop-up has gone and the second has slid down into its place.
            Run(3.4f);
            Assert.Single(Object.FindObjectsOfType<Canvas>());
            Assert.Equal(new Vector2(-20, 20), Panel(Assert.Single(Object.FindObjectsOfType<Text>())).anchoredPosition);

            Run(1.5f);
            Assert.Empty(Object.FindObjectsOfType<Canvas>());
            Assert.Empty(Object.FindObjectsOfType<Image>());
        }

        [Fact]
        public void SoundPlaysForTheClipLengthOnlyWhenTheFileExists()
        {
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            ZallarexToastSystem.Show("First Win", "Win a match.", "ACH_FIRST_WIN");
            Run(0.1f);

            AudioSource source = Assert.Single(Object.FindObjectsOfType<AudioSource>());
            Assert.True(source.isPlaying);
            Assert.Equal(1f, source.clip.length, 3);
            Run(1f);
            Assert.Empty(Object.FindObjectsOfType<AudioSource>());
            Run(4f);

            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
            // Same achievement, but the directory is empty, so no sound file is found and nothing
            // plays.
            ZallarexToastSystem.Show("Explorer", "Visit every zone.", "ACH_FIRST_WIN");
            Run(0.1f);
            Assert.Empty(Object.FindObjectsOfType<AudioSource>());
            Run(5f);
        }
    }
}
