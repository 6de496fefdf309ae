/*
 * Shares a texture by encoding it as PNG, converting it to Base64, and calling shareImage on an
 * Android Java class with the title and message.
 */
using UnityEngine;
using System;

namespace Services.API
{
    public class ShareAPI
    {

        public static void ShareImage(string title, string message, Texture2D texture)
        {
            byte[] _bytes = texture.EncodeToPNG();
            string _base64 = Convert.ToBase64String(_bytes);
            var jc = new AndroidJavaClass("ralvetro.com.nativeshare.NativeShare");
            using (jc)
            {
                jc.CallStatic("shareImage", title, message, _base64);
            }
        }
    }
}
