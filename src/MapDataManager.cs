/*
 * Keeps one live map record for the game and converts it to and from Base64 text made of
 * BinaryFormatter bytes. Awake stores the scene component as the shared Instance and keeps it
 * across scene loads. Each loader decodes Base64 text from a stage asset, a passed string or a
 * multi-map asset. It deserializes the text through MapDataBinder into mapData, or into e_mapData
 * for the editor copy, and then raises its own static event. The upload methods first copy the
 * temporary hint lists into mapData with HintSaveing, then pass the Base64 text to AWS_Manager.
 * MapSave writes mapData to a file as it stands.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

// 맵데이터 매니저 (save,load)
public class MapDataManager : MonoBehaviour
{

	/////////////////////////////////////////////////////////////////////////
	static private MapDataManager _mapdata;

	static public MapDataManager Instance {
		get {
			if (_mapdata == null)
				_mapdata = new MapDataManager ();
			return _mapdata;
		}
	}
    //////////////////////////////////////////

    public delegate void MapLoadEnd();

    /// <summary>
    /// Each load path raises its own event, so a listener reacts only to the source it subscribed
    /// to. The loaders invoke these events right after mapData or e_mapData has been replaced.
    /// </summary>
    public static event MapLoadEnd mapLoadEnd;

    public delegate void BestMapLoadEnd();

    public static event BestMapLoadEnd bestMapLoadEnd;

    public delegate void Ch_BestMapLoadEnd();

    public static event Ch_BestMapLoadEnd ch_bestMapLoadEnd;

    public delegate void Dev_MapLoadEnd();

    public static event Dev_MapLoadEnd dev_MapLoadEnd;

    public delegate void MapUpLoadSuccessEvent();

    public static event MapUpLoadSuccessEvent mapUpLoadSuccessEvent;

    public delegate void MultiMapLoadEnd();

    public static event MultiMapLoadEnd multiMapLoadEnd;

    public delegate void e_MultiMapLoadEnd();

    public static event e_MultiMapLoadEnd e_multiMapLoadEnd;

    //스테이지 그리기용 맵데이터
    public MapData mapData = new MapData ();
	// 에디터 맵데이터
	public MapData e_mapData = new MapData ();

	public string mapDirectory = string.Empty;

    // 게임 스테이지 레벨
	public StageLevelData[] colorModeChapter = new StageLevelData[12];

    // 맵데이터 클래스
    [System.Serializable]
	public class MapData
	{
        public int sizeType;
        public sbyte clearCount;
        public sbyte targetColorType;
        public sbyte[] tileData;

        public string mapName;
        public sbyte tileShape;
        public string colorPackage;
        public ushort[] startPointHint;
        public ushort[] endPointHint;
    }

    // 맵데이터 역직렬화 시 허용 타입 제한
    sealed class MapDataBinder : SerializationBinder
    {
        /// <summary>
        /// Only MapData's full type name resolves. Any other type name throws
        /// SerializationException, so deserialization stops and the assignment to mapData never
        /// happens.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(MapData).FullName)
                return typeof(MapData);
            throw new SerializationException("Unexpected type: " + typeName);
        }
    }

   // aws
   public string mapUserID;
   public string mapPlatform;
   public int aws_ClearCount;
   public int playCount;
   public int likeCount;
   public MapDataInfo mapdataImfo;

    /////////////////////////////////////
    public Sprite[] tileShapes;


    /////////////////////////////////////

    // 맵 스크린샷
    public Texture2D screenShot;

    public Sprite mapScreenShot;

    // 스테이지 레벨 데이터 클래스
    [System.Serializable]
	public class StageLevelData
	{
		public TextAsset[] stageLevel = new TextAsset[24];
	}

	// path 오브젝트(UI에 보여지는)
	public Object pathFolder;

	// path 힌트들
	public System.Collections.Generic.List<ushort> tempStartPointHint;
	public System.Collections.Generic.List<ushort> tempEndPointHint;

	string dataText;

	/// <summary>
	/// Claims the shared Instance slot and survives scene changes, so later scenes read the same
	/// mapData. On Android the directory becomes a jar:file URL under the package's assets folder.
	/// On other platforms mapDirectory keeps its inspector value.
	/// </summary>
	void Awake ()
	{
		_mapdata = this;
		DontDestroyOnLoad (this);

        if (Application.platform == RuntimePlatform.Android)
		{
			mapDirectory = "jar:file://" + Application.dataPath + "!/assets";
		}
	}

    // save
    public void MapDataReset()
    {
        // Clears every MapData field and the AWS metadata so a new map starts with no values left
        // from the previous one.
        Instance.mapData.sizeType = 0;
        Instance.mapData.clearCount = 0;
        Instance.mapData.targetColorType = 0;
        Instance.mapData.mapName = null;
        Instance.mapData.tileShape =0;
        Instance.mapData.colorPackage = null;
        Instance.mapData.tileData = null;
        Instance.mapData.startPointHint = null;
        Instance.mapData.endPointHint = null;
        
        mapUserID = null;
        mapPlatform = null;
        aws_ClearCount = 0;
        mapdataImfo = null;
        playCount = 0;
        likeCount = 0;
    }

	/// <summary>
	/// Writes to mapDirectory + "/" + name + ".txt"; for example, "stage1" gives mapDirectory +
	/// "/stage1.txt". FileMode.Create overwrites an existing file. The file holds one line of
	/// Base64, the same format the loaders decode.
	/// </summary>
	public void MapSave (string _fileName)
    {
        string path;
        path = mapDirectory + "/" + _fileName + ".txt";

		BinaryFormatter bf = new BinaryFormatter ();
		MemoryStream memoryStream = new MemoryStream ();

        bf.Serialize (memoryStream, mapData);

        FileStream filestream = new FileStream(path, FileMode.Create, FileAccess.Write);

        StreamWriter writer = new StreamWriter(filestream, System.Text.Encoding.Default);

        writer.WriteLine (System.Convert.ToBase64String (memoryStream.ToArray()));
		writer.Close ();
		filestream.Close ();
    }
    // load
    public IEnumerator MapDataLoad ()
	{
		BinaryFormatter bf = new BinaryFormatter ();
		bf.Binder = new MapDataBinder ();
		MemoryStream memoryStream = new MemoryStream ();

        // Chapter and stage numbers are 1-based, so chapter 3, stage 5 reads
        // colorModeChapter[2].stageLevel[4].
        memoryStream = new MemoryStream(System.Convert.FromBase64String(colorModeChapter[UserData.GetNowChater() - 1].stageLevel[UserData.GetNowStage() - 1].text));

        mapData = (MapData)bf.Deserialize (memoryStream);
        // Raised before the coroutine's first yield, so listeners run in the same frame in which
        // the coroutine was started.
        mapLoadEnd();
        yield return 0;
    }

    public void MapDataLoad(string data)
    {
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new MapDataBinder();
        MemoryStream memoryStream = new MemoryStream();
        memoryStream = new MemoryStream(System.Convert.FromBase64String(data));
        mapData = (MapData)bf.Deserialize(memoryStream);
        bestMapLoadEnd();
    }

    public void ChapterBestMapDataLoad(string data)
    {
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new MapDataBinder();
        MemoryStream memoryStream = new MemoryStream();
        memoryStream = new MemoryStream(System.Convert.FromBase64String(data));
        mapData = (MapData)bf.Deserialize(memoryStream);
        ch_bestMapLoadEnd();
    }

    /// <summary>
    /// Copies the hints first so the uploaded bytes carry the current hint lists.
    /// mapUpLoadSuccessEvent is raised separately, through MapUpLoadSuccess.
    /// </summary>
    public void AWS_MapUpLoad()
    {
        HintSaveing();

        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream memoryStream = new MemoryStream();

        bf.Serialize(memoryStream, mapData);
        AWS_Manager.Instance.DB_MapInfoSave(System.Convert.ToBase64String(memoryStream.ToArray()));
    }

    public void MapUpLoadSuccess()
    {
        mapUpLoadSuccessEvent();
    }

    /// <summary>
    /// Replaces mapData without raising any event, so the caller reads mapData itself afterwards.
    /// </summary>
    public void GetUserEditorMap(string data)
    {
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new MapDataBinder();
        MemoryStream memoryStream = new MemoryStream();
        memoryStream = new MemoryStream(System.Convert.FromBase64String(data));
        mapData = (MapData)bf.Deserialize(memoryStream);
    }

    /// <summary>
    /// Builds fresh arrays on mapData, each sized from its list. The loop uses the start list's
    /// count to index both lists, so the two lists must have equal length. HintListAdd and
    /// HintListReset keep them equal by always changing them together.
    /// </summary>
    public void HintSaveing()
    {
        mapData.startPointHint = null;

        mapData.endPointHint = null;

        mapData.startPointHint = new ushort[tempStartPointHint.Count];
        mapData.endPointHint = new ushort[tempEndPointHint.Count];

        for (int i = 0; i < tempStartPointHint.Count; i ++ )
        {
            mapData.startPointHint[i] = tempStartPointHint[i];
            mapData.endPointHint[i] = tempEndPointHint[i];
        }
    }

    public void HintListAdd(int startNum, int endNum)
    {
        // In an unchecked context the ushort cast keeps only the low 16 bits, so 65536 becomes 0
        // and -1 becomes 65535.
        tempStartPointHint.Add((ushort)startNum);
        tempEndPointHint.Add((ushort)endNum);
    }

    public void HintListReset()
    {
        tempStartPointHint.Clear();
        tempEndPointHint.Clear();
    }

    public void Dev_MapLoad(string data)
    {
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new MapDataBinder();
        MemoryStream memoryStream = new MemoryStream();

        memoryStream = new MemoryStream(System.Convert.FromBase64String(data));
        mapData = (MapData)bf.Deserialize(memoryStream);
        dev_MapLoadEnd();
    }

    public void AWS_DevMapUpLoad(string mapName,string mapID)
    {
        HintSaveing();

        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream memoryStream = new MemoryStream();

        bf.Serialize(memoryStream, mapData);

        AWS_Manager.Instance.S3_Dev_MapDataSave(System.Convert.ToBase64String(memoryStream.ToArray()), mapName, mapID);
    }

    public IEnumerator MultiMapDataLoad(TextAsset mapdata)
    {
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new MapDataBinder();
        MemoryStream memoryStream = new MemoryStream();

        memoryStream = new MemoryStream(System.Convert.FromBase64String(mapdata.text));
        mapData = (MapData)bf.Deserialize(memoryStream);
        multiMapLoadEnd();
        yield return 0;
    }

    public IEnumerator e_MultiMapDataLoad(TextAsset mapdata)
    {
        // Waits for the end of the current frame before decoding. It fills e_mapData instead of
        // mapData, so the editor copy and the stage-drawing copy stay separate.
        yield return new WaitForEndOfFrame();
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new MapDataBinder();
        MemoryStream memoryStream = new MemoryStream();

        memoryStream = new MemoryStream(System.Convert.FromBase64String(mapdata.text));
        e_mapData = (MapData)bf.Deserialize(memoryStream);
        e_multiMapLoadEnd();
        yield return 0;
    }
}
