/*
 * Runs delayed calls, background uploads and Facebook actions for the game. TimerCycle waits a set
 * time and then calls a method of this class by name through reflection, passing arguments whose
 * shape depends on that name. Two POST coroutines send a JSON body with game, package and device
 * headers to a URL from ZALDATOData and only log the reply. FacebookUploadPhoto starts Screenshot,
 * which captures the rendered frame as a PNG and posts it to the Graph "me/photos" endpoint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Facebook.Unity;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using LitJson;
using Firebase.Analytics;
using Firebase.RemoteConfig;

namespace ZALDATO{
    public partial class ZALDATOScripts : MonoBehaviour{
        void Start () {
        }

        /// <summary>
        /// Builds a plain digit string from the local clock; no fields are zero-padded or
        /// separated, so its length varies with the values.
        /// </summary>
        public static string GetCurrentTime()
        {
            DateTime CurrenceDateTime = DateTime.Now;
            int year, month, day, hour, minute, second;
            year = CurrenceDateTime.Year;
            month = CurrenceDateTime.Month;
            day = CurrenceDateTime.Day;
            hour = CurrenceDateTime.Hour;
            minute = CurrenceDateTime.Minute;
            second = CurrenceDateTime.Second;

            string result = "";
            // Starting with year.ToString() turns every following + into string concatenation;
            // starting with the int year would add the numbers instead.
            result = year.ToString() + month + day + hour + minute + second;
            return result;
        }

        //timer cycle function, mainly used with functions that requires mutliple runs
        public IEnumerator TimerCycle(double seconds, string nextFunction,bool isSkip = false)
        {
            // After the wait, the target is found with GetMethod(name), which looks only at public
            // members; a non-public or misspelled name gives null.
            yield return new WaitForSeconds((float)seconds);
            // A new GameObject is created on every run, even for the names that never pass it on.
            GameObject gameObj = new GameObject();
            MethodInfo methodInfo = this.GetType().GetMethod(nextFunction);
            // The method name picks the argument list: FlushAdJob gets the object's transform and
            // isSkip, TheGeneralDocker gets a fixed string, TimerCycle does nothing, and any other
            // name gets the GameObject.
            switch (nextFunction)
            {
                case "FlushAdJob":
                    methodInfo.Invoke(this, new object[] { gameObj.transform, isSkip });
                    break;
                case "TheGeneralDocker":
                    string fuck = "Give me a free Fuck lol !";
                    methodInfo.Invoke(this, new object[] { fuck });
                    break;
                case "TimerCycle":
                    break;
                default:
                    methodInfo.Invoke(this, new object[] { gameObj });
                    break;
            }
        }


        void NormalReceivePost()
        {
            StartCoroutine(IeNormalReceivePostPost());
        }

        IEnumerator IeNormalReceivePostPost()
        {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            headers.Add("gameID", ZALDATOData.gameID);
            headers.Add("gamepackage", ZALDATOData.GamePackage);
            headers.Add("deviceID", ZALDATOData.deviceID);
            var jsonString = JsonUtility.ToJson(new ZALDATOData.PostDataExample());

            // ASCII encoding turns any non-ASCII character in the JSON into '?'.
            var bodyRaw = Encoding.ASCII.GetBytes(jsonString.ToCharArray());
            // Passing a body makes WWW send a POST; the headers dictionary supplies the custom
            // game and device headers.
            var request = new WWW(ZALDATOData.zaldatoPostAppIntall, bodyRaw, headers);

            // Yielding the WWW pauses the coroutine until the request finishes or fails.
            yield return request;

            if (request.error != null)
            {
                Debug.LogError("Error.." + request.error);
            }
            else
            {
                Debug.LogError("success" + request.text);
            }
        }

        void NormalReceivePost1()
        {
            StartCoroutine(IeNormalReceivePostPost1());
        }

        IEnumerator IeNormalReceivePostPost1()
        {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            headers.Add("gameID", ZALDATOData.gameID);
            headers.Add("gamepackage", ZALDATOData.GamePackage);
            headers.Add("deviceID", ZALDATOData.deviceID);
            var jsonString = JsonUtility.ToJson(new ProfileRecord());

            var bodyRaw = Encoding.ASCII.GetBytes(jsonString.ToCharArray());
            // Same as the first upload, except the game ID is appended directly to the URL.
            var request = new WWW(ZALDATOData.zaldatoPostAppIntall + ZALDATOData.gameID, bodyRaw, headers);

            yield return request;

            if (request.error != null)
            {
                Debug.LogError("Error.." + request.error);
            }
            else
            {
                Debug.LogError("value" + request.text);
            }
        }

        void Update3(){
        }


        public IEnumerator Screenshot()
        {
            // ReadPixels must run after rendering is done, so the capture waits for the end of the
            // frame.
            yield return new WaitForEndOfFrame();
            int width = Screen.width;
            int height = Screen.height;
            // RGB24 drops alpha, so the PNG has no transparency channel.
            var tex = new Texture2D(width, height, TextureFormat.RGB24, false);       
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            tex.Apply();
            byte[] bytes;
            bytes = tex.EncodeToPNG ();
            var wwwForm = new WWWForm();
            wwwForm.AddBinaryData("image", bytes, "Screenshot.png");
            FB.API("me/photos", HttpMethod.POST, OnFacebookResponse, wwwForm);
        }

        void OnFacebookResponse3(IGraphResult e)
        {
        }

        void FacebookLogout() {
            FB.LogOut();
        }

        void FacebookUploadPhoto()
        {
            StartCoroutine(Screenshot());
        }

        void FacebookShowUploadPhotoView()
        {
            // The null callback means the login result is never observed here.
            FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, null);
        }
    }    
}
