using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

//게임 화면의 기능들을 처리하는 스크립트
//Game 씬의 카메라에 연동되어 있습니다.

public class GameManager : MonoBehaviour {
    //이벤트 핸들러
    public delegate void GameClearEvent();

    //이벤트 핸들러 생성
    public static event GameClearEvent ClearEvent;

    //스테이지 성공시 클리어화면 출력과 다음스테이지 설정
    public void StageClear() {
        GetComponent<TileEffect>().TileAnimation();

        // With no subscribers the delegate is null, so the clear event is skipped but the tile
        // animation still runs.
        if (ClearEvent != null) {
            ClearEvent();
            Debug.Log("클리어 이벤트 호출");
        }
    }

    //스테이지 실패
    public void StageFail() {
        GetComponent<TileEffect>().TileAnimation();

        // Set after TileAnimation starts, so the fail flag and shake strength 1.0 apply to the
        // animation already begun.
        GetComponent<TileEffect>().IsFail = true;
        GetComponent<TileEffect>().shake = 1.0f;
    }
    
    /// <summary>
    /// Retry currently runs the same path as a failed stage.
    /// </summary>
    public void ClickRetry()
    {
        StageFail();
    }
}
