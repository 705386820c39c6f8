/*
 * Fills the collections screen. Each collection is a CSV row naming several color packages, and
 * each card shows those packages' swatches, lock state and an owned/total count. Awake loads the
 * CSV tables, CollectionUISetting clones one card per collection and stacks them, and
 * CollectionSetting then fills card i from row i and collection[i], so it must run after the cards
 * exist. Owned counts come from the normal and special buy lists in UserData, and a complete,
 * unrewarded collection shows its open button and raises the shop's Collections notice.
 * CollectionReward pays a card's reward once, keyed by collection name in UserData's reward list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollectionManager : MonoBehaviour {
    //csv data
    List<Dictionary<string, object>> csv_CollectionData;
    List<Dictionary<string, object>> csv_ColorData;
    List<Dictionary<string, object>> csv_SpecialPackage;
    //max count
    public CollectionInfo[] collection;
    /// <summary>
    /// Number of collections shown; it sets the card count, the list height and every loop bound,
    /// so the CSV needs at least this many rows.
    /// </summary>
    public int collectionMaxCount;

    /// <summary>
    /// Card prefab, cloned once per collection.
    /// </summary>
    public RectTransform collectionObject;
    /// <summary>
    /// Parent of the cards; child i is the card of collection i, an order that both
    /// CollectionSetting and CollectionReward rely on.
    /// </summary>
    public RectTransform collectionListObject;
    public RectTransform collectionStartPos;

    /// <summary>
    /// Source of swatch colors for type S collections; Awake replaces it with the component on this
    /// same GameObject.
    /// </summary>
    public SpecialPackageManager specialMgr;

    private void Awake()
    {
        // The tables load in Awake so they are ready before Start or any later call to
        // CollectionSetting.
        csv_CollectionData = CSVReader.Read("Collections");

        csv_ColorData = CSVReader.Read("ColorData");

        csv_SpecialPackage = CSVReader.Read("SpecialColorData");

        specialMgr = GetComponent<SpecialPackageManager>();
    }

    void Start()
    {
        Debug.Log(collection.Length);
    }

    public void CollectionSetting()
    {
        // Each call redraws every card from its CSV row and the current buy lists.
        for(int i = 0; i < collectionMaxCount; ++i)
        {
            // Owned-package count for this collection; an item found in both the normal and the
            // special buy lists adds two.
            int myPackCount = 0;

            collection[i].name = csv_CollectionData[i]["Name"].ToString();
            collection[i].type = csv_CollectionData[i]["Type"].ToString();
            // int.Parse throws if ItemCount or Reward is blank or not a whole number.
            collection[i].itemCount = int.Parse(csv_CollectionData[i]["ItemCount"].ToString());
            collection[i].reward = int.Parse(csv_CollectionData[i]["Reward"].ToString());

            // The item array is reallocated on each call, sized from the CSV count.
            collection[i].item = new string[collection[i].itemCount];

            for(int j = 0; j < collection[i].itemCount; ++j)
            {
                // Column names are built as Item_0 plus j+1, so j=0 reads Item_01 and j=4 reads
                // Item_05; the card's slots follow the same Color_0 pattern.
                collection[i].item[j] = csv_CollectionData[i]["Item_0" + (j+1).ToString()].ToString();

                // Card content lives under the card's first child; each Color_0n slot has a Name
                // text, a Colors group of five images and a Lock object.
                collectionListObject.transform.GetChild(i).GetChild(0).FindChild("Color_0" + (j+1)).FindChild("Name").GetComponent<UnityEngine.UI.Text>().text = collection[i].item[j];
                
                // The type picks the color source: N reads UserData and S reads the special
                // manager; any other type leaves the swatches as they are.
                if(collection[i].type == "N")
                {
                    string color = collection[i].item[j];
                    // Each swatch takes three consecutive values from GetColorData, indexes 1-3
                    // for the first up to 13-15 for the fifth, each divided by 255 with alpha 1;
                    // values 255, 128, 0 give about (1, 0.50, 0, 1).
                    collectionListObject.transform.GetChild(i).GetChild(0).FindChild("Color_0" + (j+1)).FindChild("Colors").GetChild(0).GetComponent<UnityEngine.UI.Image>().color = new Vector4(Convert.ToSingle(UserData.GetColorData(color, 1))/255.0f, Convert.ToSingle(UserData.GetColorData(color, 2))/255.0f, 
                                                                                                                                                                                                            Convert.ToSingle(UserData.GetColorData(color, 3))/255.0f, 1.0f);
                    collectionListObject.transform.GetChild(i).GetChild(0).FindChild("Color_0" + (j+1)).FindChild("Colors").GetChild(1).GetComponent<UnityEngine.UI.Image>().color = new Vector4(Convert.ToSingle(UserData.GetColorData(color, 4))/255.0f, Convert.ToSingle(UserData.GetColorData(color, 5))/255.0f, 
                                                                                                                                                                                                            Convert.ToSingle(UserData.GetColorData(color, 6))/255.0f, 1.0f);
                    collectionListObject.transform.GetChild(i).GetChild(0).FindChild("Color_0" + (j+1)).FindChild("Colors").GetChild(2).GetComponent<UnityEngine.UI.Image>().color = new Vector4(Convert.ToSingle(UserData.GetColorData(color, 7))/255.0f, Convert.ToSingle(UserData.GetColorData(color, 8))/255.0f, 
                                                                                                                                                                                                            Convert.ToSingle(UserData.GetColorData(color, 9))/255.0f, 1.0f);
                    collectionListObject.transform.GetChild(i).GetChild(0).FindChild("Color_0" + (j+1)).FindChild("Colors").GetChild(3).GetComponent<UnityEngine.UI.Image>().color = new Vector4(Convert.ToSingle(UserData.GetColorData(color, 10))/255.0f, Convert.ToSingle(UserData.GetColorData(color, 11))/255.0f, 
                                                                                                                                                                                                            Convert.ToSingle(UserData.GetColorData(color, 12))/255.0f, 1.0f);
                    collectionListObject.transform.GetChild(i).GetChild(0).FindChild("Color_0" + (j+1)).FindChild("Colors").GetChild(4).GetComponent<UnityEngine.UI.Image>().color = new Vector4(Convert.ToSingle(UserData.GetColorData(color, 13))/255.0f, Convert.ToSingle(UserData.GetColorData(color, 14))/255.0f, 
                                                                                                                                                                                                            Convert.ToSingle(UserData.GetColorData(color, 15))/255.0f, 1.0f);
                }
                else if(collection[i].type == "S")
                {
                    string color = collection[i].item[j];
                    // Same five-swatch mapping as the N branch, read from the special package
                    // data.
                    collectionListObject.transform.GetChild(i).GetChild(0).FindChild("Color_0" + (j+1)).FindChild("Colors").GetChild(0).GetComponent<UnityEngine.UI.Image>().color = new Vector4(Convert.ToSingle(specialMgr.GetColorData(color, 1))/255.0f, Convert.ToSingle(specialMgr.GetColorData(color, 2))/255.0f, 
                                                                                                                                                                                                            Convert.ToSingle(specialMgr.GetColorData(color, 3))/255.0f, 1.0f);
                    collectionListObject.transform.GetChild(i).GetChild(0).FindChild("Color_0" + (j+1)).FindChild("Colors").GetChild(1).GetComponent<UnityEngine.UI.Image>().color = new Vector4(Convert.ToSingle(specialMgr.GetColorData(color, 4))/255.0f, Convert.ToSingle(specialMgr.GetColorData(color, 5))/255.0f, 
                                                                                                                                                                                                            Convert.ToSingle(specialMgr.GetColorData(color, 6))/255.0f, 1.0f);
                    collectionListObject.transform.GetChild(i).GetChild(0).FindChild("Color_0" + (j+1)).FindChild("Colors").GetChild(2).GetComponent<UnityEngine.UI.Image>().color = new Vector4(Convert.ToSingle(specialMgr.GetColorData(color, 7))/255.0f, Convert.ToSingle(specialMgr.GetColorData(color, 8))/255.0f, 
                                                                                                                                                                                                            Convert.ToSingle(specialMgr.GetColorData(color, 9))/255.0f, 1.0f);
                    collectionListObject.transform.GetChild(i).GetChild(0).FindChild("Color_0" + (j+1)).FindChild("Colors").GetChild(3).GetComponent<UnityEngine.UI.Image>().color = new Vector4(Convert.ToSingle(specialMgr.GetColorData(color, 10))/255.0f, Convert.ToSingle(specialMgr.GetColorData(color, 11))/255.0f, 
                                                                                                                                                                                                            Convert.ToSingle(specialMgr.GetColorData(color, 12))/255.0f, 1.0f);
                    collectionListObject.transform.GetChild(i).GetChild(0).FindChild("Color_0" + (j+1)).FindChild("Colors").GetChild(4).GetComponent<UnityEngine.UI.Image>().color = new Vector4(Convert.ToSingle(specialMgr.GetColorData(color, 13))/255.0f, Convert.ToSingle(specialMgr.GetColorData(color, 14))/255.0f, 
                                                                                                                                                                                                            Convert.ToSingle(specialMgr.GetColorData(color, 15))/255.0f, 1.0f);
                }

                // Owning the package hides its Lock overlay; this method only ever hides the lock,
                // so the locked look comes from the card as cloned.
                if(UserData.GetColorPackageBuyList().Contains(collection[i].item[j]) == true)
                {
                    collectionListObject.transform.GetChild(i).GetChild(0).FindChild("Color_0" + (j+1)).FindChild("Lock").gameObject.SetActive(false);
                    ++myPackCount;
                }

                // The special buy list is checked separately, so the count also covers special
                // packages.
                if(UserData.GetSpecialPackageBuyList().Contains(collection[i].item[j]) == true)
                {
                    collectionListObject.transform.GetChild(i).GetChild(0).FindChild("Color_0" + (j+1)).FindChild("Lock").gameObject.SetActive(false);
                    ++myPackCount;
                }
            }

            collectionListObject.transform.GetChild(i).GetChild(0).FindChild("TitleText").GetComponent<UnityEngine.UI.Text>().text = collection[i].name;
            // Shows owned over total, e.g. 3/5 when three of five packages are owned.
            collectionListObject.transform.GetChild(i).GetChild(0).FindChild("ItemCount").GetComponent<UnityEngine.UI.Text>().text = myPackCount.ToString() + "/" + collection[i].itemCount;

            // Rewarded collections skip the button toggle, so their buttons keep the state they
            // already have, such as the open button CollectionReward hid.
            if(UserData.GetCollectionRewardList().Contains(collection[i].name) == true)
                continue;

            // A collection is complete only when the owned count equals itemCount exactly, e.g. 5
            // of 5.
            if(myPackCount == collection[i].itemCount)
            {
                collectionListObject.transform.GetChild(i).GetChild(0).FindChild("OpenButton").gameObject.SetActive(true);
                collectionListObject.transform.GetChild(i).GetChild(0).FindChild("LockButton").gameObject.SetActive(false);
            
                // The notice is raised once per complete, unrewarded collection on each call.
                GetComponent<ColorShopController>().ColorShopTypeNoticeStart("Collections");
            }
            else
            {
                collectionListObject.transform.GetChild(i).GetChild(0).FindChild("LockButton").gameObject.SetActive(true);
                collectionListObject.transform.GetChild(i).GetChild(0).FindChild("OpenButton").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 컬렉션 보상 : the open button of a completed collection card gives its reward stars, once.
    /// </summary>
    public void CollectionReward(GameObject card)
    {
        // The card's sibling index serves as its collection index, which holds because
        // CollectionUISetting adds the cards in collection order.
        CollectionInfo info = collection[card.transform.GetSiblingIndex()];
        // The name is checked and then recorded before the reward is paid, so a second press pays
        // nothing.
        if (UserData.GetCollectionRewardList().Contains(info.name))
            return;
        UserData.SetCollectionRewardList(info.name);
        // The reward panel runs as a coroutine on this component; its manager is found on the
        // object named SystemManager on each call.
        StartCoroutine(GameObject.Find("SystemManager").GetComponent<RewardStarManager>().RewardPanelStart(info.reward));
        card.transform.GetChild(0).FindChild("OpenButton").gameObject.SetActive(false);
    }

    public void CollectionUISetting()
    {
        // With two or fewer collections the list keeps its scene size and position. Above that it
        // grows 322 per card and shifts down 161 per extra card, so 4 cards give height 1288 at y
        // -322.
        if(collectionMaxCount > 2)
        {
            collectionListObject.sizeDelta = new Vector2(579, 322 * collectionMaxCount);
            collectionListObject.localPosition = new Vector2(0, -161 * (collectionMaxCount - 2));
        }

        for(int i = 0; i < collectionMaxCount; ++i)
        {
            // Each clone starts at collectionStartPos and is moved down 322 per index, so card i
            // sits 322*i below the first.
            RectTransform cloneObject = Instantiate(collectionObject, collectionStartPos.position, collectionStartPos.rotation); 

            // Setting parent keeps the world position, which is why scale is reset and the offset
            // is applied to localPosition afterwards.
            cloneObject.parent = collectionListObject;

            cloneObject.localScale = new Vector3(1, 1, 1);
            cloneObject.localPosition = new Vector2(cloneObject.localPosition.x, cloneObject.localPosition.y - 322 * i);
        }
    }

    /// <summary>
    /// Serializable so the collection array can be edited in the inspector.
    /// </summary>
    [System.Serializable]
    public class CollectionInfo
    {
        //packName
        public string name;
        //n normal, s special
        public string type;
        //packItem[maxCount]
        public int itemCount;
        //pack reward
        public int reward;

        /// <summary>
        /// Package names, one per ItemCount column, matched by name against the buy lists.
        /// </summary>
        public string[] item;
    }
}
