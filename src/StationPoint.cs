/*
 * Controls one station marker on a route. SetPoint shows the id and the open or closed sprite.
 * TrainComing and TrainLeft show or hide the current-station mark.
 */
using UnityEngine;
using UnityEngine.UI;

public class StationPoint : MonoBehaviour {
    public Text pID;
    public Image pointlock;
    public Image stNow;
    public Sprite[] spoint;
    private void Start() {
    }

    private void Update() {

    }

    public void SetPoint(int id, bool open) {
        pID.text = id.ToString();
        pID.gameObject.SetActive(open);
        if (open) {
            transform.GetComponent<Image>().sprite = spoint[0];
            // bool.ToString names an open point "True"; a closed point keeps its old name.
            transform.name = open.ToString();
        } else {
            transform.GetComponent<Image>().sprite = spoint[1];
        }
        transform.localScale = new Vector3(1, 1, 1);

    }

    public void TrainComing() {
        stNow.gameObject.SetActive(true);
        // An arriving train hides the lock and shows the id even if the point was closed.
        pointlock.gameObject.SetActive(false);
        pID.fontSize = 24;
        pID.gameObject.SetActive(true);
    }

    public void TrainLeft() {
        stNow.gameObject.SetActive(false);
        pID.fontSize = 24;
    }
}
