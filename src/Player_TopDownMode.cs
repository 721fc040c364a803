/*
 * Drives a scripted run that carries the player to the next part of a level. TD_RunTo_Next_Part
 * picks the target points by child index, hides the GUI and side colliders, and turns off
 * movement, combat and gravity. StartRunning then sets the flags that Update reads. Update first
 * moves the player toward a run-towards point, then follows the path follower along one activated
 * run path. When the player reaches the next position, ResetPlayerComponents restores everything.
 */
using UnityEngine;

public class Player_TopDownMode : MonoBehaviour {

    GameObject actuall_Player;
    GameObject runTowardsPositions_GO;
    GameObject playerNextPositions_GO;
    GameObject playerRunPaths_GO;
    GameObject pathFollower;

    GameObject runTowardsPosition;
    GameObject playerNextPosition;
    GameObject playerRunPath;

    GameObject[] sideColliders;
    GameObject inGameGUI;

    GameObject player;
    Rigidbody rb;
    Animator m_Animator;

    public GameObject backCollider;

    bool is_Running;
    bool is_runnig_Towards;
    bool activePathOnce;

    bool undrawSword;

    int ChildNum;
    float distanceToTunningPos;


    float running_Speed = 4f;

    /// <summary>
    /// Static, so it outlives a scene reload; Awake and Start clear it. It is true from
    /// TD_RunTo_Next_Part until ResetPlayerComponents.
    /// </summary>
    public static bool _stillRunning = false;

    void Awake()
    {
        _stillRunning = false;
    }


    void Start () {
        _stillRunning = false;
        PlayerCombat.can_Shoot = true;
        player = GameObject.FindGameObjectWithTag("Player");
        inGameGUI = GameObject.FindGameObjectWithTag("Ingamegui");
        actuall_Player = GameObject.FindGameObjectWithTag("PlayerAnimator");
        runTowardsPositions_GO = GameObject.FindGameObjectWithTag("PlayerRunPosition");
        playerNextPositions_GO = GameObject.FindGameObjectWithTag("PlayerNextPosition");
        playerRunPaths_GO = GameObject.FindGameObjectWithTag("PlayerRunPath");
        pathFollower = GameObject.FindGameObjectWithTag("PathFollower");
        rb = gameObject.GetComponent<Rigidbody>();
        m_Animator = actuall_Player.GetComponent<Animator>();
        is_Running = false;
        is_runnig_Towards = false;
        undrawSword = false;
        Deactive_All_Paths();
    }
	
	void Update ()
    {
        if(undrawSword)
        {
            m_Animator.SetTrigger("UndrawSword");
            undrawSword = false;
        }
        if (is_Running)
        {
            if(is_runnig_Towards)
            {
                // The player moves at most running_Speed times the frame time per frame, e.g. 4 ×
                // 0.016 = 0.064 units at 60 fps.
                transform.position = Vector3.MoveTowards(transform.position, runTowardsPosition.transform.position, running_Speed * Time.deltaTime);
                distanceToTunningPos = Vector3.Distance(runTowardsPosition.transform.position, transform.position);
            }
            m_Animator.Play("Runn");

            // The distance is only recomputed while running towards the point, so once it drops to
            // 1.5 it stays there and this follow branch runs every later frame of the run.
            if (distanceToTunningPos <= 1.5f)
            {
                is_runnig_Towards = false;
                transform.LookAt(pathFollower.transform);
                // This overwrites the rotation from LookAt, so the player ends up facing exactly
                // as the path follower does.
                transform.eulerAngles = pathFollower.transform.eulerAngles;

                transform.position = Vector3.MoveTowards(transform.position, pathFollower.transform.position, running_Speed * Time.deltaTime);

                // Activates the run path for ChildNum only once per run; ResetPlayerComponents
                // clears the flag for the next run.
                if(!activePathOnce)
                {
                    Deactive_All_Paths();
                    playerRunPaths_GO.transform.GetChild(ChildNum).gameObject.SetActive(true);
                    activePathOnce = true;
                }
                float distance2 = Vector3.Distance(playerNextPosition.transform.position, transform.position);
                // The run ends within 1 unit of the next position, which then restores normal
                // control.
                if(distance2 <= 1f)
                {
                    Deactive_All_Paths();
                    ResetPlayerComponents();
                    is_Running = false;
                }
            }
        }

    }

    /// <summary>
    /// Must be called before StartRunning, since Update reads runTowardsPosition and
    /// playerNextPosition set here. The index must be a valid child of the run-towards,
    /// next-position and run-path groups, which share one child order.
    /// </summary>
    public void TD_RunTo_Next_Part(int _childNnum)
    {
        player.SendMessage("Set_Trail_off");
        ChildNum = _childNnum;
        _stillRunning = true;
        inGameGUI.SendMessage("DeactiveIngamePanel");
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerCombat>().Hide_Joy_pad();
        // FindGameObjectsWithTag only returns active objects, so the colliders are stored before
        // being hidden, letting ResetPlayerComponents re-enable the same set.
        sideColliders = GameObject.FindGameObjectsWithTag("sideCollider");
        undrawSword = true;
        foreach (GameObject sc in sideColliders)
        {
            sc.SetActive(false);
        }

        runTowardsPosition = runTowardsPositions_GO.transform.GetChild(ChildNum).gameObject;
        playerNextPosition = playerNextPositions_GO.transform.GetChild(ChildNum).gameObject;
        
        // Facing is set right before PlayerMovement is disabled, so the player keeps that
        // direction during the run.
        GetComponent<PlayerMovement>().SetDirection(DIRECTION.Right);
        gameObject.GetComponent<PlayerMovement>().enabled = false;
        gameObject.GetComponent<PlayerCombat>().enabled = false;
        rb.useGravity = false;
        backCollider.SetActive(false);
    }

    /// <summary>
    /// Reverses each change made by TD_RunTo_Next_Part, using the side colliders stored by its last
    /// call.
    /// </summary>
    public void ResetPlayerComponents()
    {
        UIButton.pressed = false;
        GameObject.FindGameObjectWithTag("Player").SendMessage("Draw_Sword");
        activePathOnce = false;
        _stillRunning = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerCombat>().Show_Back_GUI();
        foreach (GameObject sc in sideColliders)
        {
            sc.SetActive(true);
        }
        gameObject.GetComponent<PlayerMovement>().enabled = true;
        gameObject.GetComponent<PlayerCombat>().enabled = true;
        rb.useGravity = true;
        backCollider.SetActive(true);
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerCombat>().ChangePlayerState();
    }

    public void Deactive_All_Paths()
    {
        // Iterating a Transform visits only its direct children, so nested objects keep their own
        // active state.
        foreach (Transform runPath in playerRunPaths_GO.transform)
        {
            runPath.gameObject.SetActive(false);
        }
    }

    public void StartRunning()
    {
        // Update does nothing until this sets is_Running, so a target chosen earlier only starts
        // moving here.
        is_Running = true;
        is_runnig_Towards = true;
    }

}
