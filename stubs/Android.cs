// Stand-ins for the device's Android side (not available here): the two Java plugins that
// AndroidJavaClass reaches by name, answering through UnitySendMessage as the device would.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        /// <summary>
        /// This stub delivers the message at once, inside the call, unlike Unity's Android player,
        /// which queues it for Unity's main thread.
        /// </summary>
        public static void UnitySendMessage(string gameObjectName, string methodName, string message) =>
            GameObject.Find(gameObjectName)?.SendMessage(methodName, message);
    }
}

namespace com.ralvetro.unitynative
{
    public static class Permission
    {
        public static readonly HashSet<string> granted = new HashSet<string>();
        /// <summary>What the user answers to the next request: "grant", "deny" or "never".</summary>
        public static string nextAnswer = "grant";

        public static bool hasPermission(string permission) => granted.Contains(permission);

        public static void requestPermission(string permission)
        {
            string answer = nextAnswer;
            nextAnswer = "grant";
            Debug.Log("Android: " + permission + " asked, user answers " + answer);
            if (answer == "grant") granted.Add(permission);
            com.unity3d.player.UnityPlayer.UnitySendMessage("NativeActivity",
                answer == "grant" ? "_OnPermissionGranted" : answer == "never" ? "_OnPermissionDeniedForever" : "_OnPermissionDenied",
                permission);
        }
    }
}

namespace ralvetro.com.nativeshare
{
    public static class NativeShare
    {
        public static string title, message;
        public static int width, height;

        /// <summary>Decodes the shared PNG and records it, as the share sheet would receive it.</summary>
        public static void shareImage(string title, string message, string base64Image)
        {
            byte[] png = Convert.FromBase64String(base64Image);
            if (!png.Take(8).SequenceEqual(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 })) throw new InvalidDataException("not a PNG");
            var pixels = new MemoryStream();
            for (int at = 8; at < png.Length;)
            {
                int length = png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
                string type = System.Text.Encoding.ASCII.GetString(png, at + 4, 4);
                if (type == "IHDR")
                {
                    width = png[at + 8] << 24 | png[at + 9] << 16 | png[at + 10] << 8 | png[at + 11];
                    height = png[at + 12] << 24 | png[at + 13] << 16 | png[at + 14] << 8 | png[at + 15];
                }
                if (type == "IDAT") pixels.Write(png, at + 8, length);
                at += 12 + length;
            }
            pixels.Position = 0;
            var rows = new MemoryStream();
            new ZLibStream(pixels, CompressionMode.Decompress).CopyTo(rows);
            if (rows.Length != height * (1 + 4L * width)) throw new InvalidDataException("PNG data does not match its size");
            NativeShare.title = title;
            NativeShare.message = message;
            Debug.Log("Share: \"" + title + "\" \"" + message + "\" with a " + width + "x" + height + " PNG");
        }
    }
}
