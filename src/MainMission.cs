/*
 * Runs the mission sequence: a saved mission index picks, from parallel arrays, which dropped pin
 * is shown and which scene it leads to. DropPin hands over its class-4 points once loaded; all are
 * hidden, then only the current one is shown and targeted by LookAtTip. Closing that pin's message
 * box calls MissionGO, which fades out and loads the scene for the mission's kind. Past the last
 * mission, an ending message is shown instead.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class MainMission : MonoBehaviour {
	[HideInInspector]
	public List<GameObject> AllMissionPoint;

	bool isLoaded = false;
	public GameObject DropPin;
	public GameObject LookAtTip;

	//記憶碎片
	private string[] AchTitle;
	private string[] AchContent;

	//顯示訊息
	public GameObject Message2;
	public GameObject TitleText2;
	public GameObject ContentText2;

	//成就
	public GameObject AchData;

	//淡出
	public GameObject EndBlack;

	//停靠點標記 
	[HideInInspector]
	public GameObject NowMissionPin;

      /// <summary>
      /// Missions holds pin IDs and MissionKinds their kinds, paired by position and selected by
      /// MissionIndex; index 2 gives pin 359 with the third kind.
      /// </summary>
      private int[] Missions = new int[] { 5, 12, 359, 4, 10, 15, 7, 362, 8, 360, 361, 13, 14 };
      private string[] MissionKinds = new string[] { "拍照", "解謎", "拍照", "戰鬥", "拍照", "解謎", "拍照", "戰鬥", "拍照", "解謎", "戰鬥", "拍照", "戰鬥F" };

	private string SceneName;

	// Use this for initialization
	void Start () {
		AchTitle = AchData.GetComponent<AchData> ().AchTitle;
		AchContent = AchData.GetComponent<AchData> ().AchContent;
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	//開始顯示目標位置
	public void LoadedAndStart(List<GameObject> Class){
		// Only the first call hides the points and takes them over; later calls just log the
		// index.
		if (!isLoaded) {
			AllMissionPoint = Class;
			foreach (GameObject obj in AllMissionPoint) {
				obj.SetActive(false);
			}
			isLoaded = true;

			ShowNowMissionPin ();
		}
		Debug.Log (PlayerPrefs.GetFloat ("MissionIndex"));
	}




	//前往任務
	public void MissionGO(int index){
		GameObject.Find("UI_Map").GetComponent<UIMap>().Save();
		// The mission comes from the saved MissionIndex, and its pin ID is stored under QAname.
		int Index = (int)PlayerPrefs.GetFloat ("MissionIndex");
		PlayerPrefs.SetString("QAname", Missions[Index].ToString());
		switch(MissionKinds[Index]){
		case "拍照":
			SceneName = "TakePic";
			EndBlack.SetActive (true);

			// UserExit runs after 0.65 seconds, so EndBlack shows before the scene loads.
			Invoke ("UserExit", 0.65f);
			break;
		case "解謎":
			SceneName = "QA";
			EndBlack.SetActive (true);
			Invoke ("UserExit", 0.65f);
			break;
		case "戰鬥":
			SceneName = "Main3";
			// Both combat kinds load Main3 and differ only in MosterIndex, 5 or 6.
			PlayerPrefs.SetFloat ("MosterIndex", 5);
			EndBlack.SetActive (true);
			Invoke ("UserExit", 0.65f);
			break;
		case "戰鬥F":
			SceneName = "Main3";
			PlayerPrefs.SetFloat ("MosterIndex", 6);
			EndBlack.SetActive (true);
			Invoke ("UserExit", 0.65f);
			break;
		}
	}

	private void UserExit(){ //用完後第二個場景用
		CancelInvoke ("UserExit");
		SceneManager.LoadScene (SceneName);
	}

	//顯示目標位置
	private void ShowNowMissionPin(){
		int Index = (int)PlayerPrefs.GetFloat ("MissionIndex");

        // At index 13 or above there are no entries left, so the ending message shows instead of a
        // pin.
        if (Index < Missions.Length) {
            // Looks the pin up by child position, the ID minus one, so ID 5 gives child 4.
            GameObject MissionPin = DropPin.transform.GetChild(Missions[Index] - 1).gameObject;
            MissionPin.SetActive(true);

            LookAtTip.GetComponent<LookAtTip> ().target = MissionPin.transform;
            LookAtTip.SetActive(true);

            NowMissionPin = MissionPin;

            // Passes Index+1, which OpenMessage turns back into AchTitle[Index].
            OpenMessage(Index + 1);
		} else {
            //時空消除
            OpenMessage2();
		}
	}

	//顯示訊息
	public void OpenMessage(int index){
		// Once isOpenMessage is set, both OpenMessage and OpenMessage2 show nothing on later
		// calls.
		if (!PlayerPrefs.HasKey ("isOpenMessage")) {
			TitleText2.GetComponent<Text> ().text = AchTitle [index - 1];
			ContentText2.GetComponent<Text> ().text = AchContent [index - 1];
			ContentText2.transform.localPosition = new Vector3 (0, -0.09279843f, 0);
			Message2.SetActive (true);
			PlayerPrefs.SetString ("isOpenMessage", "True");
		}
	}

	public void OpenMessage2(){
		if (!PlayerPrefs.HasKey ("isOpenMessage")) {
			TitleText2.GetComponent<Text> ().text = "結局";
			ContentText2.GetComponent<Text> ().text = "你現在腳下的土地在清朝至日治時期好一段時間都是墓地，或許很難想像，但是在這醫院的小小花園土堆下，埋有無數不可考的亡者，逝者已矣，來者可追，時間對所有人類都是公平的，這戶人家似乎先天都具有能窺望時空的能力，但是他們選擇低調而平靜的過生活，不介入任何鬥爭，也不隨意與他人交流，他們理解時間平衡的重要性，實數可貴，但是他們看來發現了這個來自未來的介入者的存在，所以被趕盡殺絕，由於要直接從過去抹除歷史不是那麼容易，所以這個入侵者透過誘導其他非天生的能力者覺醒能力，再給予錯誤的提示至使其造成原本不存在的殺生，我族無法接受這樣的行為，入侵者似乎也知道這條線索的重要性，因此製造了這麼強大的敵人來防守，但有幸我族能獲得你的協助，我將重新分析這隻病毒上殘留的線索，追蹤這個入侵者的動態，由於你協助復原了許多支撐這個區域的記憶支柱，我將能開始陸續傳輸和復原時間流的秩序，然而已經被竄改的記憶無法只靠你我來復原，我將尋找更多與你一樣值得信賴的人類協助我們，直到我找到下一個線索前，請你也能盡可能善用你的時空能力，代替我那些犧牲的孩子們重新建立更多的新興記憶支柱，維持世界的穩定，我相信我很快會再需要你的幫助，謝謝你，<color=#ffff00>憶境行者</color>。";
			ContentText2.transform.localPosition = new Vector3 (0, -0.09279843f, 0);
			Message2.SetActive (true);
			PlayerPrefs.SetString ("isOpenMessage", "True");
		}
	}

	public void CloseMessage(){
		Message2.SetActive (false);
	}
}
