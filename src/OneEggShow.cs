using UnityEngine;
using UnityEngine.UI;

public class OneEggShow : MonoBehaviour {
    public EggOpened eop;

	// Use this for initialization
	void Start () {
        // The Button is added at runtime, so the object needs a Graphic to receive clicks.
        this.gameObject.AddComponent<Button>().onClick.AddListener(Close);
	}

    private void Close()
    {
        eop.EggCardResetZero();
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
