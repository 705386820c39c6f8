/*
 * Switches the map editor's UI between the editor panel and the create panel, showing or hiding
 * panels and decorations and telling User_MapToolManager when the tool starts or exits.
 * EditorToCreate resets tile and size-panel state, then slides the two CreateObj pieces in with
 * LeanTween. CreateToEditor snaps those pieces back to their off-screen positions before it
 * restores the editor panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MapCreateSceneChange : MonoBehaviour {

    public User_MapToolManager userMapMgr;

    public GameObject[] CreateObj;

    public GameObject EditorPanel;

    public GameObject CreatePanel;

    public GameObject YellowDeco;
    public GameObject RedDeco;

    public GameObject[] SelectTile;

    public GameObject[] PanelSize;
    /// <summary>
    /// Returns the create panel to its first size page: PanelSize[0] is shown, every later entry is
    /// hidden, and every tile button is set back to scale 1.
    /// </summary>
    private void ReSetting()
    {
        PanelSize[0].SetActive(true);

        for (int i = 0; i < SelectTile.Length; i++)
        {
            SelectTile[i].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }

        for (int i = 1; i < PanelSize.Length; i++)
        {
            PanelSize[i].SetActive(false);
        }
    }

    public void EditorToCreate()
    {
        ReSetting();
        EditorPanel.SetActive(false);
        StartCoroutine(StartCreate());

        userMapMgr.UserMapToolStart();
    }

    public void CreateToEditor()
    {
        CloseCreate();
        CreatePanel.SetActive(false);
        EditorPanel.SetActive(true);
        YellowDeco.SetActive(true);
        RedDeco.SetActive(true);

        userMapMgr.UserMapToolExit();
    }
    IEnumerator StartCreate()
    {
        EditorPanel.SetActive(false);
        YellowDeco.SetActive(false);
        RedDeco.SetActive(false);
        CreatePanel.SetActive(true);

        LeanTween.move(CreateObj[0].GetComponent<RectTransform>(), new Vector3(CreateObj[0].GetComponent<RectTransform>().localPosition.x, 555.6f, 0), 0.4f).setEase(LeanTweenType.easeInOutCubic);

        LeanTween.move(CreateObj[1].GetComponent<RectTransform>(), new Vector3(CreateObj[0].GetComponent<RectTransform>().localPosition.x, -583.3f, 0), 0.5f).setEase(LeanTweenType.easeInOutCubic);
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Snaps both pieces to their off-screen starting heights, so the next StartCreate tween slides
    /// them in from there.
    /// </summary>
    void CloseCreate()
    {
        CreateObj[0].GetComponent<RectTransform>().localPosition = new Vector3(0, 1215, 0);

        CreateObj[1].GetComponent<RectTransform>().localPosition = new Vector3(0, -1151, 0);
    }
}
