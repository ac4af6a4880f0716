using UnityEngine;
using UnityEngine.UI;

public class IndexConnect : MonoBehaviour {

	public GameObject InputText;
	public GameObject Error;
	public GameObject ErrorIcon;
	public GameObject ErrorText;
	public GameObject Loading;
	private string ID;
	private string LoginPath = "https://game-data.example/Unity/ULogin.php";
	private bool finished;//第一個事件
	private bool finished2;//第二個事件
	private bool CanLogin;
	private bool MakeOnce;//只做一次
	private string MyEnterString  = string.Empty;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void LoginClick()
	{
	}
	
	private void isError(string W)
	{
	}

	public void TwennFinish()
	{
		// One tween end marks both events as done.
		finished = true;
		finished2 = true;
	}
	
	
}
