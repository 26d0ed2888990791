/*
 * Keeps score, lives and level progress, and drives the balloon spawner. Start shows instructions
 * and begins level one after seven seconds. Each popped balloon reports through balloonPopped, and
 * reaching the level's count advances through levels needing 10, 15, 20 and 30 pops, then an
 * endless random phase. LoseLife clears the balloons, and half a second later PopPenguin restarts
 * the current level. A balloonsNeeded of -1 marks phases where pops neither update the count
 * display nor advance the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreTracking : MonoBehaviour
{
    private int balloonsPopped;
    private int balloonsNeeded;
    private int extraLives;
    private GameObject penguinPop;
    BalloonSpawn balloonSpawn;
    public int score { get; set; }
    public int totalLives { get; set; }
    public int currentLevel { get; set; }

    // Start is called before the first frame update
    void Start()
    {
        extraLives = 1;
        score = 0;
        penguinPop = GameObject.FindGameObjectWithTag("PenguinPop");
        penguinPop.SetActive(false);
        totalLives = 3;
        currentLevel = 0;
        setLives();
        // Adding 0 draws the initial score text "0000000".
        addScore(score);
        balloonSpawn = GameObject.FindGameObjectWithTag("BalloonSpawn").GetComponent<BalloonSpawn>();
        setText("Hold Down the Mouse button to swing back.\nRelease to swing forward.");
        StartCoroutine(StartLevelOne());
    }

    void setBalloonsLeft(int balloonsLeft)
    {
        GameObject BalloonsLeftText = GameObject.FindGameObjectWithTag("BalloonsLeft");
        Text BalloonsLeft = BalloonsLeftText.GetComponent<Text>();
        // Pads to two digits; for example, 7 shows as "x07".
        BalloonsLeft.text = "x" + balloonsLeft.ToString().PadLeft(2, '0');
    }

    public void setMultiplier(int multiplier)
    {
        GameObject MultiplierText = GameObject.FindGameObjectWithTag("Multiplier");
        Text Multiplier = MultiplierText.GetComponent<Text>();
        Multiplier.text = "x" + multiplier.ToString().PadLeft(2, '0');
    }

    private void setText(string newText)
    {
        GameObject instruction = GameObject.FindGameObjectWithTag("Instructions");
        CanvasGroup instructions = instruction.GetComponent<CanvasGroup>();
        instructions.alpha = 1;
        Text instructionsText = instruction.GetComponent<Text>();
        instructionsText.text = newText;
        StartCoroutine(fadeOutTimer());
    }

    IEnumerator fadeOutTimer()
    {
        // Text stays fully visible for five seconds, then loses 0.1 alpha every 0.1 s, so it fades
        // out in about one second.
        yield return new WaitForSeconds(5);
        InvokeRepeating("fadeOutText", 0, 0.1f);
    }

    public void fadeOutText()
    {
        GameObject instruction = GameObject.FindGameObjectWithTag("Instructions");
        CanvasGroup instructions = instruction.GetComponent<CanvasGroup>();
        if (instructions.alpha == 0)
        {
            CancelInvoke("fadeOutText");
        }
        instructions.alpha = instructions.alpha - 0.1f;
    }

    public void LoseLife()
    {
        // Setting -1 before destroyAllBalloons matters: each destroyed balloon still calls
        // balloonPopped, and the -1 stops those pops from updating the count or finishing the
        // level.
        balloonsNeeded = -1;
        totalLives--;
        // Starting with 3 lives and no bonus, the fourth lost life brings the count to -1 and
        // returns to the menu.
        if(totalLives < 0)
        {
            SceneManager.LoadScene("Main Menu");
        }
        balloonSpawn.stopSpawnPoint();
        balloonSpawn.stopRandomSpawn();
        destroyAllBalloons();
        penguinPop.SetActive(true);
        StartCoroutine(PopPenguin());
    }

    private void setLives()
    {
        GameObject LivesText = GameObject.FindGameObjectWithTag("Lives");
        Text Lives = LivesText.GetComponent<Text>();
        Lives.text = "x" + totalLives.ToString().PadLeft(2, '0');
    }

    public void LevelOne()
    {
        setText("Level 1");
        balloonsNeeded = 10;
        balloonsPopped = 0;
        balloonSpawn.setBlue();
        balloonSpawn.startSpawnPoint();
    }

    public void LevelTwo()
    {
        setText("Level 2");
        balloonsNeeded = 15;
        balloonsPopped = 0;
        balloonSpawn.setRed();
        balloonSpawn.startSpawnPoint();
    }

    public void LevelThree()
    {
        setText("Level 3");
        balloonsNeeded = 20;
        balloonsPopped = 0;
        balloonSpawn.setYellow();
        balloonSpawn.startSpawnPoint();
    }

    public void LevelFour()
    {
        setText("Level 4");
        balloonsNeeded = 30;
        balloonsPopped = 0;
        // No colour is set here, because the random spawner picks one for each balloon.
        balloonSpawn.startSpawnPointRandom();

    }

    public void addScore(int points)
    {
        score += points;
        GetComponent<Text>().text = score.ToString().PadLeft(7, '0');
        // Integer division, with extraLives starting at 1, grants a life at 2000 points, then at
        // 4000, and so on. Each call grants at most one life.
        if (score / 2000 >= extraLives)
        {
            extraLives++;
            totalLives++;
            setLives();
        }
    }

    public void balloonPopped()
    {
        balloonsPopped++;
        if(balloonsNeeded != -1)
        {
            setBalloonsLeft(balloonsNeeded - balloonsPopped);
        }
        // This is an equality test, so a needed count of -1 never matches, because balloonsPopped
        // is at least 1 here.
        if (balloonsPopped == balloonsNeeded)
        {
            currentLevel++;
            switchLevels();
        }
    }

    void switchLevels()
    {
        // Only the fixed-colour spawner is stopped here. Levels one to three reuse it with a new
        // colour, and level four starts the random one.
        balloonSpawn.stopSpawnPoint();
        if (currentLevel == 0)
        {
            LevelOne();

        }
        else if (currentLevel == 1)
        {
            LevelTwo();
        }
        else if (currentLevel == 2)
        {
            LevelThree();
        }
        else if (currentLevel == 3)
        {
            LevelFour();
        }
        else if (currentLevel == 4)
        {
            WinCondition();
        }
        // Skipped after WinCondition, so its "x ∞" text is kept.
        if (balloonsNeeded != -1)
        {
            setBalloonsLeft(balloonsNeeded);
        }
    }

    void WinCondition()
    {
        setText("You Win! Have fun!");
        balloonSpawn.stopRandomSpawn();
        balloonSpawn.stopSpawnPoint();
        balloonsNeeded = -1;
        balloonsPopped = 0;

        GameObject balloonsLeftText = GameObject.FindGameObjectWithTag("BalloonsLeft");
        Text balloonsLeft = balloonsLeftText.GetComponent<Text>();
        balloonsLeft.text = "x ∞";
        balloonSpawn.startSpawnPointRandom();
    }

    public void destroyAllBalloons()
    {
        GameObject[] balloons = GameObject.FindGameObjectsWithTag("Balloon");
        foreach (GameObject balloon in balloons)
        {
            // Zero points, so balloons cleared by a lost life add nothing to the score.
            balloon.GetComponent<BasicBalloon>().pointsPerBalloon = 0;
            balloon.GetComponent<BasicBalloon>().destroyBalloons(new HitBall());
        }
    }

    IEnumerator PopPenguin()
    {
        // after half a second, revert the Penguin
        yield return new WaitForSeconds(.5f);
        penguinPop.SetActive(false);
        setLives();
        // Calling switchLevels with currentLevel unchanged restarts the same level and resets
        // balloonsNeeded and balloonsPopped.
        switchLevels();
    }


    IEnumerator StartLevelOne()
    {
        // after a few seconds, start the game
        yield return new WaitForSeconds(7);
        LevelOne();
        setBalloonsLeft(balloonsNeeded);
    }
}
