/*
 * Manages special color packages. It reads their rows from the SpecialColorData CSV, marks each
 * shop entry as bought or locked and as selected, and lays out the bought packages in a vertical
 * kept list. Purchases and selections are stored through UserData, and both lists are then
 * refreshed. A selection also copies the chosen package's colors into myTileColor and asks
 * ColorPackageManager to reapply colors. Entries are matched by the text of their Name child, with
 * surrounding double quotes removed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SpecialPackageManager : MonoBehaviour {


	/// <summary>
	/// One dictionary per CSV row, keyed by column name. It is filled in Start, so lookups need
	/// Start to have run.
	/// </summary>
	private List < Dictionary<string,object>> csv_SpecialPackage;

	public RectTransform specialList;
    public RectTransform[] specialPackageList;
	public RectTransform keepSpecialPackageList;
	public RectTransform specialPackageStartPos;

	/// <summary>
	/// Number of CSV rows that the name lookups scan.
	/// </summary>
	public int maxCount;

	public Image[] myTileColor;
	// Use this for initialization
	void Start () 
	{
		csv_SpecialPackage = CSVReader.Read("SpecialColorData");
    }
	
	public void SpecialListSetting()
	{
        for (int i = 0; i < specialList.childCount; i++)
		{
			// Bought entries show Info and hide Lock; all other entries do the reverse.
			if(UserData.GetSpecialPackageBuyList().Contains(specialList.GetChild(i).FindChild("Name").GetComponent<Text>().text.TrimStart('\"').TrimEnd('\"')))
			{
				specialList.GetChild(i).FindChild("Info").gameObject.SetActive(true);
				specialList.GetChild(i).FindChild("Lock").gameObject.SetActive(false);

				// A package counts as selected only when its name matches the saved selection and
				// the saved package type is "S". Under Info, child 1's child 1 is shown for the
				// selected package and child 0 for the others.
				if(UserData.GetSpecialSelected() == specialList.GetChild(i).FindChild("Name").GetComponent<Text>().text.TrimStart('\"').TrimEnd('\"') && UserData.GetPackageType() == "S")
				{
					specialList.GetChild(i).FindChild("Info").GetChild(1).GetChild(1).gameObject.SetActive(true);
					specialList.GetChild(i).FindChild("Info").GetChild(1).GetChild(0).gameObject.SetActive(false);
				}
				else
				{
					specialList.GetChild(i).FindChild("Info").GetChild(1).GetChild(1).gameObject.SetActive(false);
					specialList.GetChild(i).FindChild("Info").GetChild(1).GetChild(0).gameObject.SetActive(true);
				}
			}
			else
			{
				specialList.GetChild(i).FindChild("Info").gameObject.SetActive(false);
				specialList.GetChild(i).FindChild("Lock").gameObject.SetActive(true);
			}
		}
    }
	
	public void KeepSpecialPackageSetting()
	{
		int count = 0;

		// Each bought package takes 633.65 units of height. With three bought, the height is
		// 1900.95 and the list's y is -316.8 × 2 = -633.6.
		keepSpecialPackageList.sizeDelta = new Vector2(569f, 633.65f * UserData.GetSpecialPackageBuyList().Count);

		keepSpecialPackageList.localPosition = new Vector2(0f, -316.8f * (UserData.GetSpecialPackageBuyList().Count-1));

		for(int i= 0; i < keepSpecialPackageList.childCount; i++)
		{
			if(UserData.GetSpecialPackageBuyList().Contains(keepSpecialPackageList.GetChild(i).FindChild("Name").GetComponent<Text>().text.TrimStart('\"').TrimEnd('\"')))
			{
				keepSpecialPackageList.GetChild(i).gameObject.SetActive(true);

				// Moves each bought entry down by 633.65 times the number of bought entries before
				// it. The move is relative to the entry's current position, so it assumes the
				// entries start stacked where KeepSpecialReset leaves them.
				keepSpecialPackageList.GetChild(i).localPosition = new Vector2(0, keepSpecialPackageList.GetChild(i).localPosition.y - (633.65f)*count);
				count++;
			}

			else
			{
				keepSpecialPackageList.GetChild(i).gameObject.SetActive(false);
			}
		}

		KeepSpecialDataSetting();
    }
    


	public void KeepSpecialDataSetting()
	{
		for(int i= 0; i < keepSpecialPackageList.childCount; i++)
		{
			if(UserData.GetSpecialSelected() == keepSpecialPackageList.GetChild(i).FindChild("Name").GetComponent<Text>().text.TrimStart('\"').TrimEnd('\"') && UserData.GetPackageType() == "S")
			{
				keepSpecialPackageList.GetChild(i).FindChild("Info").GetChild(1).GetChild(1).gameObject.SetActive(true);
				keepSpecialPackageList.GetChild(i).FindChild("Info").GetChild(1).GetChild(0).gameObject.SetActive(false);
				// Copies the selected package's swatch colors, which are the children of Info's
				// child 0, into myTileColor. myTileColor must have no more entries than there are
				// swatches.
				for(int j = 0; j < myTileColor.Length; j ++)
				{
					myTileColor[j].color = keepSpecialPackageList.transform.GetChild(i).FindChild("Info").GetChild(0).GetChild(j).GetComponent<Image>().color;
				}
			}
			else
			{
				keepSpecialPackageList.GetChild(i).FindChild("Info").GetChild(1).GetChild(1).gameObject.SetActive(false);
				keepSpecialPackageList.GetChild(i).FindChild("Info").GetChild(1).GetChild(0).gameObject.SetActive(true);
			}
		}
	}


	/// <summary>
	/// Returns the one-based position of the named row, so a match at row 2 gives 3. Without a
	/// match the result is maxCount.
	/// </summary>
	public int GetSpecialPackageIndex(string package)
	{
		int count = 0;

		for(int i = 0; i < maxCount; i++)
		{
			if(csv_SpecialPackage[i]["Name"].ToString() == package)
			{
				count++;
				break;
			}
			else
			{
				count++;
			}
		}

		Debug.Log(count);

		return count;
	}

	public void KeepSpecialReset()
	{
		// With no entries there is no child 0 to align to.
		if(keepSpecialPackageList.childCount == 0)
		{
			return;
		}

		for(int i = 0; i < keepSpecialPackageList.childCount; i++)
		{
			// Stacks every entry at entry 0's position and shrinks the list to one entry's height.
			// This is the starting layout that KeepSpecialPackageSetting's offsets build on.
			keepSpecialPackageList.transform.GetChild(i).localPosition = keepSpecialPackageList.transform.GetChild(0).localPosition;
		}

		keepSpecialPackageList.sizeDelta = new Vector2(569f, 633.65f);

		keepSpecialPackageList.localPosition = new Vector2(0, -0f);
	}

    public void BuyButton(string colorPackageName)
	{
		// The reset comes before the refresh because the layout offsets are relative to current
		// positions.
		KeepSpecialReset();

		UserData.SetSpecialPackageBuyList(colorPackageName);
        SpecialListSetting();
		KeepSpecialPackageSetting();
    }

	public void SelectButton(string colorPackageName)
	{
		// Type "S" marks the selection as a special package, which the selected checks require.
		UserData.SetSpecialSelected(colorPackageName);
		UserData.SetPackageType("S");

        SpecialListSetting();
		KeepSpecialDataSetting();
		GetComponent<ColorPackageManager>().ColorDataSetting();
	}

	public string GetColorData(string colorPackage, int index)
	{
		string[] str = new string[16];

		int p = 0;

		// p ends at the zero-based index of the row whose Name matches.
		for(int i = 0; i < maxCount; i++)
		{
			if(csv_SpecialPackage[i]["Name"].ToString() == colorPackage)
			{
				break;
			}
			else
			{
				p++;
			}
		}

		// Index 0 returns the name. Indexes 1 to 15 hold the R, G and B of colors 1 to 5: color c,
		// channel k (0 to 2) is at 3 × (c − 1) + 1 + k, so index 4 is RGB_02R.
		str[0] = csv_SpecialPackage[p]["Name"].ToString();
		str[1] = csv_SpecialPackage[p]["RGB_01R"].ToString();
		str[2] = csv_SpecialPackage[p]["RGB_01G"].ToString();
		str[3] = csv_SpecialPackage[p]["RGB_01B"].ToString();
		str[4] = csv_SpecialPackage[p]["RGB_02R"].ToString();
		str[5] = csv_SpecialPackage[p]["RGB_02G"].ToString();
		str[6] = csv_SpecialPackage[p]["RGB_02B"].ToString();
		str[7] = csv_SpecialPackage[p]["RGB_03R"].ToString();
		str[8] = csv_SpecialPackage[p]["RGB_03G"].ToString();
		str[9] = csv_SpecialPackage[p]["RGB_03B"].ToString();
		str[10] = csv_SpecialPackage[p]["RGB_04R"].ToString();
		str[11] = csv_SpecialPackage[p]["RGB_04G"].ToString();
		str[12] = csv_SpecialPackage[p]["RGB_04B"].ToString();
        str[13] = csv_SpecialPackage[p]["RGB_05R"].ToString();
        str[14] = csv_SpecialPackage[p]["RGB_05G"].ToString();
        str[15] = csv_SpecialPackage[p]["RGB_05B"].ToString();


        return str [index];
	}
}
