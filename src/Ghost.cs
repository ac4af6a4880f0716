/*
 * Runs one ghost encounter through this object's camera. The ghost orbits Pos, and holding it at
 * screen center counts up Timer. Touching it spends Mp on a hit, and periodic attacks drain Mp and
 * spawn a RedLight. CanLook, Canhit, CanAttack and Die are only read here, so other code opens
 * each phase.
 */
using UnityEngine;


public class Ghost : MonoBehaviour
{

    public GameObject ghost;
    public GameObject Pos;
    public bool CanLook;
    public bool isLook;
    public bool Canhit;
    public bool isHit;
    public int Timer;

    public GameObject Effect;
    public GameObject Effect2;
    public GameObject RedLight;
    public GameObject Mp;
    public GameObject Tip2;
    public bool CanAttack;
    public bool isAttack;
    public bool Die;
    public bool Died;
    int DieTimer;
    public int HitTime;
    float CanAttackRestTimer;

    // Use this for initialization
    void Start()
    {
        // Timer and CanAttackRest tick every 0.1 s, Attack first fires at 4 s and then every 5.5
        // s, and DieCounter ticks once a second.
        InvokeRepeating("TimeCounter", 0.1f, 0.1f);
        InvokeRepeating("Attack", 4.0f, 5.5f);
        InvokeRepeating("DieCounter", 1.0f, 1.0f);
        InvokeRepeating("CanAttackRest", 0.1f, 0.1f);
    }

    // Update is called once per frame
    void Update()
    {
        ghost.transform.RotateAround(Pos.transform.position, Vector3.up, 15 * Time.deltaTime);

        Ray myRayCenter = gameObject.GetComponent<Camera>().
   ScreenPointToRay(new Vector3(gameObject.GetComponent<Camera>().pixelWidth / 2f, gameObject.GetComponent<Camera>().pixelHeight / 2f, 0));

        Ray myRayTouches = gameObject.GetComponent<Camera>().
   ScreenPointToRay(Input.mousePosition);

        if (CanLook)
        {
            RaycastHit myHit;

                // A hit on any other collider leaves isLook as it was; only a ray that hits
                // nothing clears it.
                if (Physics.Raycast(myRayCenter, out myHit))
                {
                    if (myHit.collider.name == "TeruteruA")
                    {
                        isLook = true;
                    }
                }
                else
                {
                    isLook = false;
                }
        }

        // The 0.08 floor leaves room for the 0.06 sent to CutMp, and isHit blocks repeats until
        // CanAttackRest or a touch on empty space clears it.
        if (Mp.GetComponent<UISlider>().sliderValue > 0.08f && Canhit == true && Input.touchCount > 0)
        {
            RaycastHit myHit;
                if (Physics.Raycast(myRayTouches, out myHit))
                {
                    if (myHit.collider.name == "TeruteruA" && isHit == false)
                    {
                        Effect.SetActive(true);
                        ghost.GetComponent<Animator>().SetTrigger("hit");
                        isHit = true;
                        HitTime++;
                        Mp.SendMessage("CutMp", 0.06f);
                    }
                }
                else
                {
                    isHit = false;
                }
        }
        if (Canhit == true && Input.touchCount > 0 && Mp.GetComponent<UISlider>().sliderValue <= 0.08f )
        {
            Tip2.SetActive(true);
        }

        if (Die == true)
        {
            ghost.GetComponent<Animator>().SetTrigger("Die");
        }
    }

    void TimeCounter()
    {
        if (CanLook == true && isLook == true)
        {
            // Counts 0.1 s ticks of unbroken looking, so 3 s on target gives 30; any tick without
            // it resets the count to 0.
            Timer++;
        }
        else
        {
            Timer = 0;
        }
    }

    void Attack()
    {
        if (isHit == false && CanAttack == true && Die == false)
        {
            ghost.GetComponent<Animator>().SetTrigger("attack");
            Effect2.SetActive(true);
            // Each attack adds a fresh RedLight, which shows its sprite after 1.5 s and removes
            // itself at 2 s.
            RedLight.AddComponent<RedLight>();
            RedLight.SetActive(true);
            Mp.SendMessage("CutMp", 0.2f);
        }
    }

    void DieCounter()
    {
        if (Die == true)
        {
            DieTimer++;
            // Four one-second ticks after Die is set, the ghost is hidden and this component is
            // disabled, which ends Update here.
            if (DieTimer >= 4)
            {
                Died = true;
                ghost.SetActive(false);
                HitTime = 0;
                DieTimer = 0;
                gameObject.GetComponent<Ghost>().enabled = false;
            }
        }
    }

    void CanAttackRest()
    {
        if (isHit == true)
        {
            // About 0.6 s after a hit, isHit clears, so the next touch can land and Attack may
            // fire again.
            CanAttackRestTimer += 0.1f;
            if (CanAttackRestTimer >= 0.6f)
            {
                isHit = false;
                CanAttackRestTimer = 0;
            }
        }
    }
}
