/*
 * Runs the station unlock button. Start finds the id of the first station not yet used, stores it
 * in a static field and wires the click to open panel 2. ChainJudge shows or hides the lock image
 * by whether the city's coins reach needCoin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class StUnlock : MonoBehaviour {
    private bool lockOpen;
    public Image locking;
    private static int NextUnlockStation;
    private int needCoin;
    public Text lt;
    public Image btn;

    // Start is called before the first frame update
    private void Start() {
        GetUnlockNum_Challenge();
        gameObject.GetComponent<Button>().onClick.AddListener(OpenChallengeDefeat);
    }

    private void OpenChallengeDefeat() {
        UIPanelControl.changePanelOver(2);
    }

    public void ReStart() {
        GetUnlockNum_Challenge();
    }

    public static int GetStationUsedCount() {

        // With the next station id 4, this returns 3.
        return NextUnlockStation - 1;
    }

    public void GetUnlockNum_Challenge() {
        NextUnlockStation = IniChallengeNum();
        lt.text = "UNLOCK";
    }

    private int IniChallengeNum() {
        for (int i = 0; i < CityData.city_c.Stations.Length; i++) {
            if (!CityData.city_c.Stations[i].used) {
                // Stations are checked in array order, and -1 means every station is used.
                return CityData.city_c.Stations[i].id;
            }
        }
        return -1;
    }

    // Update is called once per frame
    private void Update() {


    }

    public void ChainJudge() {
        // The comparisons run before the inequality, so the lock image changes only when
        // affordability differs from lockOpen.
        if (CityData.city_c.city[0].coin >= needCoin != lockOpen) {
            lockOpen = CityData.city_c.city[0].coin >= needCoin;
            ShowLock();
        }
    }

    private void ShowLock() {
        if (lockOpen) {
            locking.gameObject.SetActive(false);
        } else {
            locking.gameObject.SetActive(true);
        }
    }
}
