/*
 * Moves one passenger along a short waypoint list in FixedUpdate, flat on the ground plane, and
 * passes coin effects to an Eff_CoinP. SetGo, SetHurryGo and OutStation replace the path, and ori
 * keeps the door point to fall back on. The PersonOutside tag marks someone still waiting outside,
 * and only such people get the stuck-recovery step that re-aims at ori and sidesteps. GoHome
 * switches the tag to PersonInside and sends the person toward z 5 to 6.
 */
using System.Collections.Generic;
using UnityEngine;

public class Person : MonoBehaviour
{
    public GameObject obj;
    public Animator anim;
    public Eff_CoinP ef_cp;
    public Vector3 ori;//出发点
    public List<Vector3> path;
    private Vector3 dir;
    /// <summary>
    /// Positions from the last two moving fixed steps, compared to detect a blocked person.
    /// </summary>
    private Vector3[] lastPos=new Vector3[2];
    public GameObject[] People;
  
    void Awake()
    {
        obj = this.gameObject;
        anim = obj.GetComponent<Animator>();
        path  = new List<Vector3>();
        lastPos[0] = obj.transform.position;
    }
    public void SetStandPosition(Vector3 v)
    {
        obj.transform.position = v;
    }
    public void ChangeModel() {
        // Integer Random.Range excludes People.Length, so any model can be picked; People must be
        // non-empty.
        int n = Random.Range(0, People.Length);
        for (int i = 0; i < People.Length; i++)
        {
            People[i].gameObject.SetActive(false);
        }
        People[n].gameObject.SetActive(true);
        transform.localScale = new Vector3(1,1,1);
        People[n].transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
    }
    public void SetGo(Vector3 door)
    { 
        path.Clear();
        // A door at (5,0,1) gives the waypoints (5,0,1.2) and then (5,0,1).
        path.Add(door+new Vector3(0,0,0.2f));
        path.Add(door);
        ori = door;
    }

    public void SetHurryGo()
    {
        // Jumps to z 0.7 at the current x, then heads straight for ori.
        Vector3 sta = new Vector3(this.transform.position.x,this.transform.position.y,0.7f);
        Vector3 end = ori;
        this.transform.position = sta;
        path.Clear();
        path.Add(sta);
        path.Add(end);
    }
    private void FixedUpdate()
    {
        if (path.Count > 0)
        {
            // The target's y is replaced by the person's own, so height differences never block
            // arrival within 0.1.
            dir = obj.transform.position - new Vector3(path[0].x, transform.position.y, path[0].z);
            if (dir.magnitude <= 0.1f)
            {
                path.RemoveAt(0);
                // An outside person still beyond z 0.3 after reaching a waypoint is sent back to
                // ori.
                if(obj.transform.position.z>0.3f&&transform.CompareTag("PersonOutside")){
                    path.Clear();
                    path.Add(ori);
                }
            }
            else
            {
                lastPos[1] = lastPos[0];
                lastPos[0] = obj.transform.position;
                // Stuck test: moved no more than 0.8 units per second in this step, which is 0.016
                // units at a 0.02 s step.
                if ((lastPos[0] - lastPos[1]).magnitude <=Time.fixedDeltaTime* 0.8f
                    && obj.transform.position.z > 0.3f&&obj.transform.CompareTag("PersonOutside"))
                {
                    if (path.Count < 2)
                    { 
                        // Puts ori in front and shifts the old target to second place.
                        path.Add(ori); path[1] = path[0];path[0] = ori; 
                    }
                    else {
                        path[0] = ori;
                    }
                    dir = obj.transform.position - path[0];
                    obj.transform.Translate( -dir.normalized * 1.5f * Time.fixedDeltaTime, Space.World);

                    transform.LookAt(new Vector3(path[0].x, transform.position.y, path[0].z));
                    // After stepping toward ori at 1.5 units per second, this sidesteps 1 unit per
                    // second along x, away from ori's side.
                    obj.transform.Translate(new Vector3(dir.x / Mathf.Abs(dir.x), 0, 0)*1* Time.fixedDeltaTime, Space.World);
                }
                else
                {
                    Vector3 forv = new Vector3(path[0].x, transform.position.y, path[0].z)-transform.position;
                    transform.forward = forv.normalized;
                    Vector3 dirn;
                    // While more than 0.6 units off in x, x gets double weight and z a tenth, so
                    // people line up sideways before walking in.
                    if (Mathf.Abs(transform.position.x - path[0].x) >= 0.6f) {
                        dirn = new Vector3(dir.normalized.x*2,dir.normalized.y,dir.normalized.z * 0.1f);
                    }
                    else {
                        dirn = dir.normalized;
                    }
                    obj.transform.Translate(-dirn * 1.5f * Time.fixedDeltaTime, Space.World);
                }
            }
        }
    }
    public void ShowTicketBuy(int t)
    {
        ef_cp.PersonCoinShow(t);
    }
    public void UnluckTaking(int t) {
        ef_cp.Unluck(t);
    }
    public void PersonAway() {
        this.ef_cp.LuckyLeave();
    }
    public void OutStation() {
        path.Clear();
        path.Add( new Vector3(this.transform.position.x,this.transform.position.y,Random.Range(5.0f,6.0f)));
    }
    /// <summary>
    /// Switching the tag ends the stuck recovery and lets the pool reuse this person.
    /// </summary>
    public void GoHome() {
        this.transform.tag = "PersonInside";
        OutStation();
    }
   
    /// <summary>
    /// Faces the angle of the normal's x,y from up, then linecasts from 2 units up along forward
    /// against the Wall layer. On a hit it turns in 5 degree steps, up to 72 tries, and moves on
    /// the first clear heading; if none is clear it stays put.
    /// </summary>
    void WalkingByWall(float mMoveSpeed,Vector3 normal)
    {
        Vector2 dv = new Vector2(normal.x, normal.y);
        float angle = Vector2.SignedAngle(dv, Vector2.up);
        gameObject.transform.localRotation = Quaternion.Euler(0, angle, 0);
        //往前走
        Vector3 start = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
        Vector3 vector3 = transform.TransformDirection(Vector3.forward);
        Vector3 end = start + vector3 * Time.deltaTime * mMoveSpeed;
        RaycastHit hit;
        if (Physics.Linecast(start, end, out hit, 1 << LayerMask.NameToLayer("Wall")))
        {
            for (int i = 0; i < 360 / 5; ++i)
            {
                angle += 5;
                gameObject.transform.localRotation = Quaternion.Euler(0, angle, 0);
                vector3 = transform.TransformDirection(Vector3.forward);
                end = start + vector3 * Time.deltaTime * mMoveSpeed;
                if (!Physics.Linecast(start, end, out hit, 1 << LayerMask.NameToLayer("Wall")))
                {
                    gameObject.transform.Translate(Vector3.forward * Time.deltaTime * mMoveSpeed);
                    break;
                }
            }
        }
        else
        {
            gameObject.transform.Translate(Vector3.forward * Time.deltaTime * mMoveSpeed);
        }

    }

}
