/*
 * Logs the player in to Facebook and gathers their profile, picture and friends. FBInit either
 * starts the SDK or reuses it, and both paths end in FBLogin. Its login callback passes the user
 * id to MyInfoSetting, which sends three asynchronous Graph requests whose callbacks may arrive in
 * any order. The profile callback hands name, country code and id to systemMgr, and the picture
 * callback fills every RawImage in myFBImage. The friends callback parses an id-to-name map and
 * starts one download coroutine per friend, each appending its fetched text to friendList.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Facebook.MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using Amazon;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;
using Amazon.DynamoDBv2.Model;
using Amazon.S3;
using Amazon.S3.Model;

public class FaceBookManager : MonoBehaviour
{
    //임시 로그확인 text
    public RawImage[] myFBImage;
    //임시끝
    public Text FBLoginLog;

    //fb 계정정보
    public string FBMyID;
    public Texture myFBTexture;
    /// <summary>
    /// Friend id to name, as parsed from the latest friends response; a new response replaces it.
    /// </summary>
    private Dictionary<string, string> friendListDic;
    //download friend List
    public List<string> friendList = new List<string>();
    //fb logout gameobject active 조작을 위한 변수
    public SystemInit systemMgr;
    public Image optionFBLoginButton;
    /// <summary>
    /// Index 0 is shown when logged in and index 1 when not, so at least two sprites are needed.
    /// </summary>
    public Sprite[] FBLoginButtonSprite;

    void Start()
    {
    }

    int downLoadCount;

    public string teststring;
    public string teststring2;
    //페이스북 로그인.
    public void FBInit()
    {
        // Either branch ends in FBLogin: directly when the SDK is ready, or through InitCallback
        // once FB.Init finishes.
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
            FBLogin();
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
            FBLogin();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// The SDK calls this when its overlay shows or hides; timeScale 0 freezes time-scaled game
    /// updates while the game is hidden.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    // Login to Facebook using Unity SDK
    public void FBLogin()
    {
        // user_friends is needed for the /me/friends request made later in FB_GetFriends.
        List<string> permissions = new List<string>() { "public_profile", "email", "user_friends" };
        FB.LogInWithReadPermissions(permissions, AuthCallback);
    }

    //callback 후 받아오는 정보 parsing
    private void AuthCallback(ILoginResult result)
    {
        // Checks the SDK login state rather than the result object, so a cancelled or unsuccessful
        // login both land in the else branch.
        if (FB.IsLoggedIn)
        {
            // AccessToken class will have session details
            var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
            // Print current access token's User ID
            Debug.Log(aToken.UserId);
            // Print current access token's granted permissions
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }

            MyInfoSetting(aToken.UserId.ToString());
            FBLoginLog.text = "페이스북\n연동완료";


        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    //로그인 호출 버튼
    public void OptionFBLoginCheck()
    {
        if (FaceBookLoginCheck())
        {
            // When logged in the button is disabled, so login cannot be started again from it.
            optionFBLoginButton.sprite = FBLoginButtonSprite[0];
            optionFBLoginButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            optionFBLoginButton.sprite = FBLoginButtonSprite[1];
            optionFBLoginButton.GetComponent<Button>().interactable = true;
        }
    }


    //facebook 로그인 판단
    public bool FaceBookLoginCheck()
    {
        return FB.IsLoggedIn;
    }

    //정보 저장 
    public void MyInfoSetting(string userId)
    {
        // These requests are asynchronous; their callbacks can run in any order relative to each
        // other and to the friends request below.
        FB.API("/me/picture", HttpMethod.GET, ProfilePhotoCallback);
        FB.API("/me?fields=id,name,locale", HttpMethod.GET, ProfileCountryCallback);
        FBMyID = userId;
        UserData.Instance.FBMyID = FBMyID;
        Debug.Log("My ID : " + userId);

        FB_GetFriends();
    }


    //country,callback,FB.api가 그렇다네. locale로 나라 불러오기.
    private void ProfileCountryCallback(IGraphResult result)
    {
        string myName = result.ResultDictionary["name"].ToString();
        // Locale has the form language_COUNTRY, e.g. "ko_KR"; the Substring(3) passed on below
        // keeps only the part after the underscore, "KR".
        string locale = result.ResultDictionary["locale"].ToString();
        string userID = result.ResultDictionary["id"].ToString();
        //locale.Substring(3)만 보내주면 됨.
        systemMgr.FaceBookLoginCallBack(true, myName, locale.Substring(3), userID);
    }



    // Argument are your result and error message. 사진저장 
    private void ProfilePhotoCallback(IGraphResult result)
    {
        // The picture is kept only when there is no error and a texture came back; otherwise the
        // images keep whatever they showed.
        if (String.IsNullOrEmpty(result.Error) && result.Texture != null)
        {
            SetFBmyImage(result.Texture);
            myFBTexture = result.Texture;
        }
    }

    private void SetFBmyImage(Texture image)
    {
        for (int i = 0; i < myFBImage.Length; i++)
        {
            myFBImage[i].texture = image;
        }
    }
    /// <summary>
    /// Reapplies the picture stored by ProfilePhotoCallback to every RawImage; before one arrives,
    /// myFBTexture holds its inspector value.
    /// </summary>
    public void SetPublicFBMyImage()
    {
        for (int i = 0; i < myFBImage.Length; i++)
        {
            myFBImage[i].texture = myFBTexture;
        }
    }

    //colorpop 설치한 친구.
    public void FB_GetFriends()
    {
        FB.API(
            "/me/friends?fields=id,name",
            HttpMethod.GET,
            InvitableFriendListCallBack);
    }

    // https://developers.facebook.com/docs/unity/reference/current/FB.API 에 자세한 api 예제다있음.
    private void InvitableFriendListCallBack(IResult result)
    {
        // On error friendListDic and friendList are left as they were.
        if (result.Error != null)
        {
            Debug.Log("Error : " + result.Error);
        }

        else
        {
            friendListDic = FriendListParsing.Parsing(result.RawResult);
            SetText(friendListDic);
        }
    }
    private void SetText(Dictionary<string, string> dic)
    {
        downLoadCount = 0;
        // Replacing the list drops entries collected in any earlier round.
        friendList = new List<string>(dic.Count);

        UserData.Instance.FBfriendCount = dic.Count;

        foreach (KeyValuePair<string, string> item in dic)
        {
            // Only the key, the friend's id, is used: the format string has no {1}, so the name is
            // not included.
            Debug.Log(string.Format("{0}", item.Key, item.Value));
            StartCoroutine(S3_FriendsIDLoad(string.Format("{0}", item.Key, item.Value)));
        }

    }



    /// <summary>
    /// Fetches a text file named after the friend's id; the untrimmed text is appended to
    /// friendList, while the trimmed copy goes only to teststring2.
    /// </summary>
    IEnumerator S3_FriendsIDLoad(string id)
    {

        WWW www = new WWW("https://friends-cdn.example/" + id + ".txt");
        yield return www;

        if (www.error == null)
        {
            Debug.Log(www.text + www.text.Length);
            friendList.Add(www.text);
            teststring = www.text;
            teststring2 = teststring.Trim();
            Debug.Log(teststring2.Length);
        }
        else
        {
            Debug.Log("S3다운로드 에러");
            Debug.Log(www.error);
        }
        // Disposes the request on both the success and the error path.
        www.Dispose();


    }

}
