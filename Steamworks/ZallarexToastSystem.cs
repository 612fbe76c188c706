using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Audio;

namespace Steamworks
{
    /// <summary>
    /// Slides achievement pop-ups in at the lower right, stacks them upward, and slides each out
    /// after a fixed hold. Every pop-up gets its own canvas.
    /// </summary>
    public class ZallarexToastSystem : MonoBehaviour
    {
        private static ZallarexToastSystem instance;

        private const float width = 420f;
        private const float height = 110f;
        private const float margin = 20f;
        private const float spacing = 10f;
        private const float iconSize = 64f;

        private List<RectTransform> activeToasts = new List<RectTransform>();

        /// <summary>
        /// Creates one shared instance on first use. DontDestroyOnLoad keeps it, and its running
        /// animations, alive across scene loads.
        /// </summary>
        public static void Show(string title, string desc, string achId)
        {
            if (instance == null)
            {
                GameObject g = new GameObject("ZallarexToastSystem");
                instance = g.AddComponent<ZallarexToastSystem>();
                DontDestroyOnLoad(g);
            }

            instance.CreateToast(title, desc, achId);
        }

        private void CreateToast(string title, string desc, string achId)
        {
            GameObject canvasObj = new GameObject("ToastCanvas");
            DontDestroyOnLoad(canvasObj);
            Canvas canvas = canvasObj.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            // A high sorting order draws the pop-up above overlay canvases with lower orders.
            canvas.sortingOrder = 9999;
            canvasObj.AddComponent<CanvasScaler>();
            canvasObj.AddComponent<GraphicRaycaster>();

            // Background Layer
            GameObject bgObj = new GameObject("Background");
            bgObj.transform.SetParent(canvasObj.transform);

            Image bg = bgObj.AddComponent<Image>();
            bg.color = new Color(0.1f, 0.1f, 0.1f, 0.95f);

            RectTransform bgRect = bgObj.GetComponent<RectTransform>();
            bgRect.sizeDelta = new Vector2(width, height);

            // Anchor and pivot at the lower right corner make x and y offsets from the screen's
            // bottom-right edge.
            bgRect.anchorMin = new Vector2(1, 0);
            bgRect.anchorMax = new Vector2(1, 0);
            bgRect.pivot = new Vector2(1, 0);

            // Slot index is the count before this toast is added. For example, the third toast
            // gets y = 20 + 2 * 120 = 260.
            float yPos = margin + activeToasts.Count * (height + spacing);
            // Starts 50 px past the right screen edge, fully hidden, ready to slide in.
            bgRect.anchoredPosition = new Vector2(width + 50, yPos);

            // Icon
            GameObject iconObj = new GameObject("Icon");
            iconObj.transform.SetParent(bgObj.transform);

            RectTransform iconRect = iconObj.AddComponent<RectTransform>();
            iconRect.sizeDelta = new Vector2(iconSize, iconSize);
            // Places the icon's centre 42 px from the panel's left edge: -210 + 42 = -168 from the
            // centre.
            iconRect.anchoredPosition = new Vector2(-(width / 2) + 42, 0);

            Image iconImage = iconObj.AddComponent<Image>();

            string iconPath = Path.Combine(
                Directory.GetCurrentDirectory(),
                "Zallarex",
                "Icons",
                achId + ".png"
            );

            if (File.Exists(iconPath))
            {
                byte[] data = File.ReadAllBytes(iconPath);

                // The size is a placeholder; LoadImage resizes the texture to the decoded image.
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(data);

                iconImage.sprite = Sprite.Create(
                    tex,
                    new Rect(0, 0, tex.width, tex.height),
                    new Vector2(0.5f, 0.5f)
                );
            }

            // Text
            GameObject textObj = new GameObject("Text");
            textObj.transform.SetParent(bgObj.transform);

            Text text = textObj.AddComponent<Text>();

            text.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
            text.alignment = TextAnchor.MiddleLeft;
            text.color = Color.white;
            // Rich text is on, so markup inside title or desc is rendered as formatting.
            text.supportRichText = true;

            text.text =
                "<b><size=22>ACHIEVEMENT UNLOCKED</size></b>\n" +
                "<color=#FFD700><size=20>" + title + "</size></color>\n" +
                "<size=18>" + desc + "</size>";

            RectTransform textRect = text.GetComponent<RectTransform>();

            textRect.sizeDelta = new Vector2(width - iconSize - 30, height);
            textRect.anchoredPosition = new Vector2(42, 0);

            // The list order defines the stacking slots used by Reposition.
            activeToasts.Add(bgRect);

            StartCoroutine(AnimateToast(canvasObj, bgRect));

            PlaySound();
        }

        private IEnumerator AnimateToast(GameObject toastObj, RectTransform rect)
        {
            Vector2 target = new Vector2(-margin, rect.anchoredPosition.y);
            Vector2 start = rect.anchoredPosition;

            float time = 0;
            float duration = 0.35f;

            while (time < duration)
            {
                time += Time.deltaTime;

                // Lerp clamps t to 1, so an overshooting last frame still lands exactly on target.
                rect.anchoredPosition = new Vector2(Vector2.Lerp(start, target, time / duration).x, rect.anchoredPosition.y);

                yield return null;
            }

            yield return new WaitForSeconds(4);

            time = 0;

            // Reads y again because Reposition may have moved the toast while it waited.
            Vector2 exit = new Vector2(width + 50, rect.anchoredPosition.y);
            start = rect.anchoredPosition;

            while (time < duration)
            {
                time += Time.deltaTime;

                rect.anchoredPosition = Vector2.Lerp(start, exit, time / duration);

                yield return null;
            }

            // Removed before Reposition, so the remaining toasts close the gap. They jump to their
            // new slots without animating.
            activeToasts.Remove(rect);

            Destroy(toastObj);

            Sprite icon = rect.GetChild(0).GetComponent<Image>().sprite;

            if (icon != null)
            {
                Destroy(icon.texture);
                Destroy(icon);
            }

            Reposition();
        }

        private void Reposition()
        {
            for (int i = 0; i < activeToasts.Count; i++)
            {
                RectTransform rect = activeToasts[i];

                float y = margin + i * (height + spacing);

                rect.anchoredPosition = new Vector2(-margin, y);
            }
        }

        private void PlaySound()
        {
            string soundPath = Path.Combine(
                Directory.GetCurrentDirectory(),
                "Zallarex",
                "achievement.wav"
            );

            // With no sound file, the pop-up stays silent.
            if (!File.Exists(soundPath))
                return;

            StartCoroutine(LoadAndPlay(soundPath));
        }

        private IEnumerator LoadAndPlay(string path)
        {
            // Turns Windows backslashes into forward slashes for a valid file URL.
            string url = "file:///" + path.Replace("\\", "/");

            using (UnityWebRequest www =
                   UnityWebRequestMultimedia.GetAudioClip(url, AudioType.WAV))
            {
                yield return www.SendWebRequest();

                if (www.result != UnityWebRequest.Result.Success)
                    yield break;

                AudioClip clip = DownloadHandlerAudioClip.GetContent(www);

                if (clip == null)
                    yield break;

                GameObject soundObj = new GameObject("AchievementSound");

                AudioSource source = soundObj.AddComponent<AudioSource>();

                source.clip = clip;
                source.Play();

                // Destroyed once the clip's length has elapsed, so playback is not cut short.
                Destroy(soundObj, clip.length);
                Destroy(clip, clip.length);
            }
        }
    }
}
