/*
 * Runs one level of a motorbike mission game. Start reads the level argument from MadLevelManager,
 * turns on only that level's objects and first flag, places and turns the bike, and sets the
 * target count and starting score. Update counts down the timer, shows the next flag whenever the
 * lookAt arrow's s value reaches a step while lvlup is set, and opens the pause panel on Escape.
 * The other public methods pause, resume, restart, leave or finish the level. Coroutines freeze
 * Time.timeScale after a delay, and paly and Resume stop them so that a late freeze cannot land
 * during play.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
 
    public int score = 0;
    public Text scoreText;
    /// <summary>
    /// Seconds left to finish. Start sets it to 100 and Update lowers it by scaled frame time, so
    /// it stops falling while timeScale is 0.
    /// </summary>
    public float timeleft;
    public Text TimeText;
    public GameObject pausecanvas;
    public GameObject tscanvas;
    public Text lives;
    public int health = 5;
    public GameObject failedcanvas;
    /// <summary>
    /// Indexed by level number minus one, like locations: argument "L4" turns on level[3] and moves
    /// the bike to locations[3].
    /// </summary>
    public GameObject[] level;
    public GameObject[] locations;
    public GameObject MotorBike;
    public GameObject successcanvas;
    /// <summary>
    /// Holds the flags for every level in one array, with each level taking a consecutive run: L1
    /// uses 0, L2 uses 1–2, L3 uses 3–5, and so on up to L10 with 25–29. Start turns on the first
    /// flag of a run and Update turns on the rest.
    /// </summary>
    public GameObject[] flag;
    public lookAt arrow;
    public bool completed;
    public bool levelup;
    /// <summary>
    /// Works as a one-shot latch for Update: while it is true, the flag matching arrow.s is turned
    /// on and the latch is cleared, so only one flag is shown each time it is set.
    /// </summary>
    public bool lvlup;
    public bool scoreadded;
    /// <summary>
    /// Target count shown in Targettext.
    /// </summary>
    private int mission;
    /// <summary>
    /// The coroutine handles are kept so that paly and Resume can stop a freeze that is still
    /// waiting.
    /// </summary>
    private Coroutine startFreeze;
    private Coroutine pauseFreeze;
    public Text Targettext;
    public GameObject playcanvas; 

    void Start()
    {
        // Takes the first active lookAt in the scene, or null if there is none. Update reads
        // arrow.s for L2 and later, so those levels need one.
        arrow = FindObjectOfType(typeof(lookAt)) as lookAt;
        score = 0;
        timeleft = 100;
        Time.timeScale = 1;
        pausecanvas.SetActive(false);
        tscanvas.SetActive(false);
        failedcanvas.SetActive(false);
        successcanvas.SetActive(false);
        setlivesText();
        mission = 1;
        // Runs alongside the rest of Start; the freeze it sets comes two scaled seconds later, and
        // only paly() lifts it, or stops it if it has not come yet.
        startFreeze = StartCoroutine(showPlayAndFreeze()); 
        // Shows " 1" here. The level branches below that change mission call it again.
        setTargettext();

		// All levels start hidden so that only the branch matching the argument turns one on. An
		// argument that matches no branch leaves every level hidden and the bike where it stands.
		for (int i = 0; i < level.Length; i++) {
			level [i].SetActive (false);
		}

        // L1 keeps mission 1 from above, so updateTarget drops it to 0 while the text still shows
        // " 1".
        if (MadLevelManager.MadLevel.arguments == "L1")
        { 
            updateTarget();
            level[0].SetActive(true);
            flag[0].SetActive(true);
            // Rotate turns the bike relative to its current rotation rather than setting an
            // absolute facing.
            MotorBike.transform.position = locations[0].transform.position;
            MotorBike.transform.Rotate(0f, 90, 0f); 
        } 
        // Each branch sets mission, shows it, then calls updateTarget, so the text keeps the value
        // before the decrement: for L2 it reads " 2" while mission becomes 1. L2 refreshes
        // scoreText before adding the 50 points, so the text shows 0 while score is 50.
        if (MadLevelManager.MadLevel.arguments == "L2")
        {
            mission = 2;
            setTargettext();
            setscoreText();
            updateTarget();
            updatescore(50);
            level[1].SetActive(true);
            flag[1].SetActive(true);
            MotorBike.transform.position = locations[1].transform.position;
            MotorBike.transform.Rotate(0f, 180f, 0f); 
        }
        if (MadLevelManager.MadLevel.arguments == "L3")
        { 
            mission = 3;
            setTargettext(); 
            updateTarget();
            updatescore(50); 
            level[2].SetActive(true);
            // The flag index is the first of this level's run, not the level index, so L3 starts
            // at flag[3].
            flag[3].SetActive(true);
            MotorBike.transform.position = locations[2].transform.position;
            MotorBike.transform.Rotate(0f, 180f, 0f); 
        }
        if (MadLevelManager.MadLevel.arguments == "L4")
        { 
            mission = 3;
            setTargettext();
            updateTarget();
            updatescore(50);
            level[3].SetActive(true);
            flag[6].SetActive(true);
            MotorBike.transform.position = locations[3].transform.position;
            MotorBike.transform.Rotate(0f, 180f, 0f); 
        }
        if (MadLevelManager.MadLevel.arguments == "L5")
        { 
            mission = 3;
            setTargettext();
            updateTarget();
            level[4].SetActive(true);
            flag[9].SetActive(true);
            MotorBike.transform.position = locations[4].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "L6")
        { 
            mission = 3;
            setTargettext();
            updateTarget();
            level[5].SetActive(true);
            flag[12].SetActive(true);
            MotorBike.transform.position = locations[5].transform.position;
            MotorBike.transform.Rotate(0f, 180f, 0f);
        }
        if (MadLevelManager.MadLevel.arguments == "L7")
        { 
            mission = 3;
            setTargettext();
            updateTarget();
            level[6].SetActive(true);
            flag[15].SetActive(true);
            MotorBike.transform.position =  locations[6].transform.position;
            MotorBike.transform.Rotate(0f, 50f, 0f);
        }
        if (MadLevelManager.MadLevel.arguments == "L8")
        {
            mission = 3;
            setTargettext();
            updateTarget();
            level[7].SetActive(true);
            flag[18].SetActive(true);
            MotorBike.transform.position = locations[7].transform.position;
            MotorBike.transform.Rotate(0f, -110f, 0f);
        }
        if (MadLevelManager.MadLevel.arguments == "L9")
        {
            mission = 4;
            setTargettext();
            updateTarget();
            level[8].SetActive(true);
            flag[21].SetActive(true);
            MotorBike.transform.position = locations[8].transform.position;
            MotorBike.transform.Rotate(0f, 180f, 0f);
        }
        if (MadLevelManager.MadLevel.arguments == "L10")
        {
            mission = 5;
            setTargettext();
            updateTarget();
            level[9].SetActive(true);
            flag[25].SetActive(true);
            MotorBike.transform.position = locations[9].transform.position;
            MotorBike.transform.Rotate(0f, -110f, 0f);
        }
    }

    void Update()
    {
        // The > 0 guard lets the failure branch run on only one frame, the one where timeleft
        // crosses zero. For example, at 0.01 with deltaTime 0.02 it becomes -0.01, the failure
        // panel opens, and later frames skip the whole block.
        if (timeleft > 0)
        {
            timeleft -= Time.deltaTime;
            // f0 rounds to whole seconds, so 99.6 shows as 100.
            TimeText.text = " " + timeleft.ToString("f0");

            if (timeleft <= 0)
            {
                // Time keeps running for one scaled second before the freeze. This coroutine is
                // not kept in pauseFreeze, so Resume does not stop it.
                StartCoroutine(waitAndFreeze());
                failedcanvas.SetActive(true);
                tscanvas.SetActive(false);
            }
        }
                if (MadLevelManager.MadLevel.arguments == "L1")
        { 

        } 
        // Each level's block checks arrow.s against its step numbers. The first match clears
        // lvlup, so later checks in the same frame fail and at most one flag appears per frame.
        // For example, in L9 with s == 2 and lvlup set, flag[23] turns on.
        if (MadLevelManager.MadLevel.arguments == "L2")
        {
            if (arrow.s == 1 && lvlup==true)
            {
                flag[2].SetActive(true);
                lvlup=false;
            }
        }
        if (MadLevelManager.MadLevel.arguments == "L3")
        {
            if (arrow.s == 1 && lvlup == true)
            {
                flag[4].SetActive(true);
                lvlup = false;
            }
            if (arrow.s == 2 && lvlup == true)
            {
                flag[5].SetActive(true);
                lvlup=false;
            } 
        } 
        if (MadLevelManager.MadLevel.arguments == "L4")
        {
            if (arrow.s == 1 && lvlup == true)
            {
                flag[7].SetActive(true);
                lvlup = false;
            }
            if (arrow.s == 2 && lvlup == true)
            {
                flag[8].SetActive(true);
                lvlup = false;
            }
        }
            if (MadLevelManager.MadLevel.arguments == "L5")
            {
                if (arrow.s == 1 && lvlup == true)
                {
                    flag[10].SetActive(true);
                    lvlup = false;
                }
                if (arrow.s == 2 && lvlup == true)
                {
                    flag[11].SetActive(true);
                    lvlup = false;
                }
            }
            if (MadLevelManager.MadLevel.arguments == "L6")
            {
                if (arrow.s == 1 && lvlup == true)
                {
                    flag[13].SetActive(true);
                    lvlup = false;
                }
                if (arrow.s == 2 && lvlup == true)
                {
                    flag[14].SetActive(true);
                    lvlup = false;
                }
            }
            if (MadLevelManager.MadLevel.arguments == "L7")
            {
                if (arrow.s == 1 && lvlup == true)
                {
                    flag[16].SetActive(true);
                    lvlup = false;
                }
                if (arrow.s == 2 && lvlup == true)
                {
                    flag[17].SetActive(true);
                    lvlup = false;
                }
            }
            if (MadLevelManager.MadLevel.arguments == "L8")
            {
                if (arrow.s == 1 && lvlup == true)
                {
                    flag[19].SetActive(true);
                    lvlup = false;
                }
                if (arrow.s == 2 && lvlup == true)
                {
                    flag[20].SetActive(true);
                    lvlup = false;
                }
            }
            if (MadLevelManager.MadLevel.arguments == "L9")
            {
                if (arrow.s == 1 && lvlup == true)
                {
                    flag[22].SetActive(true);
                    lvlup = false;
                }
                if (arrow.s == 2 && lvlup == true)
                {
                    flag[23].SetActive(true);
                    lvlup = false;
                }
                if (arrow.s == 3 && lvlup == true)
                {
                    flag[24].SetActive(true);
                    lvlup = false;
                }
            }
            if (MadLevelManager.MadLevel.arguments == "L10")
            {
                if (arrow.s == 1 && lvlup == true)
                {
                    flag[26].SetActive(true);
                    lvlup = false;
                }
                if (arrow.s == 2 && lvlup == true)
                {
                    flag[27].SetActive(true);
                    lvlup = false;
                }
                if (arrow.s == 3 && lvlup == true)
                {
                    flag[28].SetActive(true);
                    lvlup = false;
                }
                if (arrow.s == 4 && lvlup == true)
                {
                    flag[29].SetActive(true);
                    lvlup = false;
                }
            }


            // GetKey is true on every frame the key is held, so the panel and the freeze are
            // applied again on each of those frames.
            if (Input.GetKey (KeyCode.Escape))
            {
                pausecanvas.SetActive(true);
                tscanvas.SetActive(false);
                // This freezes time at once, unlike Paused(), which waits one second through
                // waitAndFreeze.
                Time.timeScale = 0;
            }
	}

    public void setTargettext()
    {
        Targettext.text = " " + mission;
    }
    /// <summary>
    /// Lowers mission without refreshing Targettext; the text changes only when setTargettext is
    /// next called.
    /// </summary>
    public void updateTarget()
    {
        mission = mission - 1;
    }


    /// <summary>
    /// Completion is recorded before the scene named MadLevel is loaded, because the load replaces
    /// this scene and its object.
    /// </summary>
    public void nextLevel()
    {  
        MarkLevelCompleted();
        Application.LoadLevel("MadLevel");
    } 
	private void MarkLevelCompleted()
	{
		// Completion is stored under the current level name through MadLevelProfile; completed
		// only records it on this object.
		MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
		completed=true;
	} 
    public void setlivesText()
    {
        lives.text = " " + health.ToString();
    }
    public void setscoreText()
    {
        scoreText.text = " " + score;
    }
    public void updatescore(int points)
    {

        score = score + points;  
    }
    public void Paused()
    {
        // The freeze waits one scaled second, and the handle lets Resume cancel it if play resumes
        // first.
        pauseFreeze = StartCoroutine(waitAndFreeze());
        pausecanvas.SetActive(true);
        tscanvas.SetActive(false);
    } 
    public void Resume()
    {
        pausecanvas.SetActive(false);
        tscanvas.SetActive(true);
        // A freeze that Paused() has not yet set must not come after play resumes.
        if (pauseFreeze != null) StopCoroutine(pauseFreeze);
            // Setting timeScale to 1 also undoes an Escape freeze, which has no coroutine to stop.
            Time.timeScale = 1;
    } 
    public void Resrat()
    {
        // Reloads the current scene by its build index, so Start runs again on a new instance of
        // this object.
        Application.LoadLevel(Application.loadedLevel);
    } 
    IEnumerator waitAndFreeze()
    {
        // WaitForSeconds counts scaled time, so if timeScale is already 0, this wait does not
        // finish until time runs again.
        yield return new WaitForSeconds(1);
        Time.timeScale = 0; 

    }  
    /// <summary>
    /// playcanvas stays visible through the two-second wait and after the freeze, until paly hides
    /// it.
    /// </summary>
    IEnumerator showPlayAndFreeze()
    {
        playcanvas.SetActive(true);
        yield return new WaitForSeconds(2);
        Time.timeScale = 0; 
    } 
    public void MainMenu()
    {
        // Loads the scene at build index 0.
        Application.LoadLevel(0);
    } 
    public void paly()
    {
        playcanvas.SetActive(false);
        // Lifts the freeze set by showPlayAndFreeze, or stops it before it comes, and shows the
        // in-play HUD.
        StopCoroutine(startFreeze);
        Time.timeScale = 1;
        tscanvas.SetActive(true);
    } 
}
