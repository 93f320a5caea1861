/*
 * A Unity component that runs a dice-rolling screen through the immediate-mode GUI, with the dice
 * as child transforms of this object. Start builds the keypad layout and window rects and reads
 * the saved background index; Update records clicks and keeps a 320x480 window; FixedUpdate leaves
 * the splash screen on the first click, sets the background and adds three six-sided dice. OnGUI
 * then draws the faces of settled dice and the bottom bar each frame, and bool flags decide which
 * of the options, add dice and confirmation windows are drawn. Throwing, sound, counting and
 * clearing all walk this object's children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class RollerGUI : MonoBehaviour
{
    public bool displayResults = true;

    /// <summary>
    /// Holds -1 until a background index has been saved, otherwise the index last chosen by
    /// NextBackground, which FixedUpdate restores.
    /// </summary>
    private int backgroundIdx;
    private bool ShowingSplashScreen = true;
    private bool splashClicked = false; //A click seen in Update, kept for the next FixedUpdate
    /// <summary>
    /// Only the alpha is overridden, to 0.6 on every OnGUI; it tints the window boxes, and
    /// GUI.color is restored right after each box.
    /// </summary>
    public Color windowTint;

    public GUISkin optionsDialogSkin;
    public Texture2D soundOnButtonTexture;
    public Texture2D soundOffButtonTexture;
    public bool soundOn = true;

    private Rect resultsLabelRect;
    /// <summary>
    /// Indexed by button value 0 to 11, where 10 moves from count to faces and then adds the dice,
    /// and 11 opens the material choice; it needs the same length as the arrangement or
    /// ArrangeTextures yields null.
    /// </summary>
    public Texture2D[] calculatorButtonTextures;
    /// <summary>
    /// Maps a keypad grid cell to the button value it stands for.
    /// </summary>
    private int[] buttonArrangement;
    private Texture2D[] rearrangedTextures;

    public Texture2D[] optionButtonTextures;
    private GUIContent[] optionButtonContent;
    public Texture2D closeButtonTexture;

    public Texture2D optionBoxTexture;
    public Texture2D addDiceBoxTexture;
    public GUIStyle confirmButton;
    
    public Texture2D[] availableDiceTextures;

    /// <summary>
    /// Caps the total number of child dice; a typed count is clamped to what is still free.
    /// </summary>
    private int maxDice = 10;
    /// <summary>
    /// Cached so OnGUI does not rebuild the title every frame; refreshed in Start and whenever
    /// MaxDice is set.
    /// </summary>
    private string maxDiceMessage;

    /// <summary>
    /// Prefabs searched by DieNumber; the first one whose DieNumber equals the typed faces is
    /// cloned.
    /// </summary>
    public DieController[] availableDice;

    private string[] basicButtons;
    private string[] continueCancelButtons;

    private GUI.WindowFunction addDiceWindowFunc;
    private GUI.WindowFunction optionsWindowFunc;
    private GUI.WindowFunction confirmationWindowFunc;

    private Rect addDiceWindowRect;
    private Rect optionsWindowRect;
    private Rect confirmationWindowRect;

    /// <summary>
    /// More than one window can be flagged at once; they are drawn in the order options, add dice,
    /// confirmation.
    /// </summary>
    private bool addDiceWindowVisible = false;
    private bool optionsWindowVisible = false;
    /// <summary>
    /// While true the keypad shows availableDiceTextures, and the next press is taken as a material
    /// index, not a digit.
    /// </summary>
    private bool diceTexturesVisible = false;
    private bool confirmationWindowVisible = false;


    private bool onOptions = false; //State: options are active

    public static string KEY_BACKGROUND = "background_idx";

    /// <summary>
    /// Text shown above the keypad, such as "3d6".
    /// </summary>
    private string incomingDice;
    private int numberDice;  //Number of dice to throw
    private int numberFaces; //Faces on the dice
    private bool onFaces;    //State: inputting "faces" now

    /// <summary>
    /// The setter rebuilds the cached message so the add dice title keeps showing the current
    /// limit.
    /// </summary>
    public int MaxDice
    {
        get { return maxDice; }
        set { maxDice = value; PrecalculateDiceMessage(); }
    }


    /// <summary>
    /// With the default limit of 10 this gives "YOU CAN HAVE UP TO 10 DICE".
    /// </summary>
    private void PrecalculateDiceMessage()
    {
        StringBuilder message = new StringBuilder();
        message.Append("YOU CAN HAVE UP TO ");
        message.Append(maxDice);
        message.Append(" DICE");
        maxDiceMessage = message.ToString();
    }

    /// <summary>
    /// Clears the typed entry back to count input; called after dice are added and each time the
    /// options are opened.
    /// </summary>
    private void InitDicePress()
    {
        numberDice = 0;
        numberFaces = 0;
        onFaces = false;
        incomingDice = "";
        diceTexturesVisible = false;
    }

    /// <summary>
    /// A small state machine fed with button values. Pressing 3, 10, 6, 10 sets numberDice to 3,
    /// switches to faces, sets numberFaces to 6, then calls AddDice(3, 6) and resets. Pressing 3,
    /// 10, 6, 11 instead shows the dice textures, and the next press, say cell 2, calls AddDice(3,
    /// 6, 2).
    /// </summary>
    private void HandleCalculatorButtonPress(int pressed)
    {

        if (!diceTexturesVisible)
        {
            switch (pressed)
            {
                case 10:
                    if (!onFaces)
                    { 
                        onFaces = true;
                    }
                    else
                    {
                        AddDice(numberDice, numberFaces);
                        // The reset clears incomingDice, but the label update after the switch
                        // still runs, so the label then reads "0d0".
                        InitDicePress();
                    }
                    break;
                case 11:
                    // Ignored while still typing the count, so the material choice only appears
                    // once faces are being entered.
                    if (onFaces)
                    {
                        diceTexturesVisible = true;
                    }                    
                    break;
                default:
                    if (onFaces)
                    {
                        // Faces are not clamped: pressing 2 then 0 gives 20, and a value with no
                        // matching prefab later adds nothing.
                        numberFaces *= 10;
                        numberFaces += pressed;
                    }
                    else
                    {
                        numberDice *= 10;
                        numberDice += pressed;
                        // With maxDice 10 and 7 dice present, pressing 5 gives 3, and pressing 2
                        // next gives 32, clamped back to 3.
                        numberDice = Mathf.Clamp(numberDice, 0, maxDice - transform.childCount);
                    }
                    break;
            }

            incomingDice = numberDice + "d" + numberFaces;
        }
        else
        {
            AddDice(numberDice, numberFaces, pressed);
            InitDicePress();
        }
    }


    /// <summary>
    /// Returns null when no object named "Background" exists or it has no BackgroundOptions
    /// component.
    /// </summary>
    private BackgroundOptions GetBackgroundOptions()
    {
        GameObject backOptionsObj = GameObject.Find("Background");
        BackgroundOptions backgroundOptions = null;
        if (backOptionsObj != null)
        {
            backgroundOptions = (BackgroundOptions)backOptionsObj.GetComponent(typeof(BackgroundOptions));
        }
        return backgroundOptions;
    }


    private void RandomizeBackground()
    {
        BackgroundOptions backgroundOptions = GetBackgroundOptions();
        backgroundOptions.SetRandomMaterial();
    }


    /// <summary>
    /// The index is saved only when the Background object is found; otherwise nothing changes.
    /// </summary>
    private void NextBackground()
    {
        GameObject backOptionsObj = GameObject.Find("Background");
        if (backOptionsObj != null)
        {
            BackgroundOptions backgroundOptions = (BackgroundOptions)backOptionsObj.GetComponent(typeof(BackgroundOptions));
            // The new index is saved to PlayerPrefs for later launches.
            backgroundIdx = backgroundOptions.SetNextMaterial();
            PlayerPrefs.SetInt(KEY_BACKGROUND, backgroundIdx);
        }
    }


    /// <summary>
    /// Read three per row, the keypad shows 7 8 9 / 4 5 6 / 1 2 3 / 10 0 11, with the two control
    /// buttons around zero.
    /// </summary>
    private int[] CreateCalculatorArrangement()
    {
        int[] arrangement = new int[12];
        arrangement[0] = 7;
        arrangement[1] = 8;
        arrangement[2] = 9;
        arrangement[3] = 4;
        arrangement[4] = 5;
        arrangement[5] = 6;
        arrangement[6] = 1;
        arrangement[7] = 2;
        arrangement[8] = 3;
        arrangement[9] = 10;
        arrangement[10] = 0;
        arrangement[11] = 11;
        return arrangement;
    }


    /// <summary>
    /// Puts the texture for each button value at its grid cell, so cell 0 gets textures[7] and cell
    /// 9 gets textures[10].
    /// </summary>
    private Texture2D[] ArrangeTextures(int[] arrangement, Texture2D[] textures)
    {
        if (arrangement.Length != textures.Length)
        {
            return null;
        }

        Texture2D[] rearranged = new Texture2D[arrangement.Length];
        for (int i = 0; i < arrangement.Length; i++)
        {
            rearranged[i] = textures[arrangement[i]];
        }

        return rearranged;
    }


    /// <summary>
    /// Turns a clicked grid cell back into a button value, for example cell 10 into 0.
    /// </summary>
    private int TranslateButtonIndex(int index, int[] arrangement)
    {
        return arrangement[index];
    }

 
    /// <summary>
    /// Lists the up face of each child die whose rigidbody is asleep, in child order, such as "4,
    /// 2, 6", so faces appear as dice settle. Returns an empty string when none have settled.
    /// </summary>
    private string GetResultString()
    {

        StringBuilder message = new StringBuilder();

        IEnumerator dice = transform.GetEnumerator();
        while (dice.MoveNext())
        {
            Transform currDie = (Transform)dice.Current;
            if (currDie.rigidbody.IsSleeping())
            {
                DieController dc = (DieController)currDie.GetComponent("DieController");
                int upFace = dc.UpFace;
                if (upFace != -1) //-1 means not indexed properly on the die
                {
                    message.Append(upFace);
                    message.Append(", ");
                }
            }
        }

        //Cut last comma off
        if(message.Length > 0)
        {
            // Every append adds ", ", so a non-empty builder always ends with those two
            // characters.
            message.Remove(message.Length - 2, 2);
        }
        return message.ToString();
    }

    private Rect CenterRect(int width, int height)
    {
        // Integer division: a 200x90 rect on a 320x480 screen starts at (60, 195).
        return new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height);
    }


    /// <summary>
    /// Pulls the rect back inside the screen edges so a window is not drawn partly off screen.
    /// </summary>
    private Rect ClampWindow(Rect windowRect)
    {
        windowRect.x = Mathf.Clamp(windowRect.x, 0, Screen.width - windowRect.width);
        windowRect.y = Mathf.Clamp(windowRect.y, 0, Screen.height - windowRect.height);

        return windowRect;
    }


    /// <summary>
    /// Enables or disables the AudioSource of each child; children without one are skipped.
    /// </summary>
    private void TurnDieSoundOnOff(bool on)
    {
        IEnumerator dice = transform.GetEnumerator();
        while (dice.MoveNext())
        {
            Transform currDie = (Transform)dice.Current;

            if (currDie.audio != null)
            {
                currDie.audio.enabled = on;
            }
        } 
    }


    /// <summary>
    /// Throwing means calling Spawn again on each child die already present.
    /// </summary>
    private void SpawnDice()
    {
        IEnumerator dice = transform.GetEnumerator();
        while (dice.MoveNext())
        {
            Transform currDie = (Transform)dice.Current;
            SpawnDie(currDie);
        }
    }


    private void SpawnDie(Transform die)
    {
        DieController dc = (DieController)die.GetComponent(typeof(DieController));
        dc.Spawn();
    }


    /// <summary>
    /// Destroy takes effect at the end of the frame, so for the rest of this frame childCount still
    /// counts these dice. The tag search also removes dice tagged DieAttached anywhere in the
    /// scene, whatever their parent.
    /// </summary>
    private void ClearDice()
    {
        IEnumerator dice = transform.GetEnumerator();
        while (dice.MoveNext())
        {
            Transform currDie = (Transform)dice.Current;
            GameObject.Destroy(currDie.gameObject);
        }

        //Destroy any that were attached so they don't come back to haunt us.
        GameObject[] attachedDice = GameObject.FindGameObjectsWithTag("DieAttached");
        foreach (GameObject nextDie in attachedDice)
        {
            GameObject.Destroy(nextDie);
        }
    }


    private void AddDice(int count, int faces)
    {
        AddDice(count, faces, 1000); //Use the 1000 as no material
    }


    /// <summary>
    /// When no prefab matches the faces, nothing is created. Each clone is placed at this object's
    /// position, parented here, named like "D6", given the material index and spawned.
    /// </summary>
    private void AddDice(int count, int faces, int materialIdx)
    {
        DieController die = null;

        foreach (DieController availableDie in availableDice)
        {
            Debug.Log(availableDie);

            if (availableDie.DieNumber == faces)
            {
                die = availableDie;
                break;
            }
        }

        if (die != null)
        {
            for (int d = 0; d < count; d++)
            {                
                GameObject newDie = (GameObject)GameObject.Instantiate(die.gameObject, transform.position, Quaternion.identity);
                newDie.transform.parent = transform;
                newDie.name = "D" + faces;
                DieController dc = (DieController)newDie.GetComponent(typeof(DieController));
                dc.ChangeMaterial(materialIdx);                
                SpawnDie(newDie.transform);
            }
            
            // Done after the loop so the new dice follow the current sound setting.
            TurnDieSoundOnOff(soundOn);

        }//else nothings selected for die creation
    }


    /// <summary>
    /// ArrangeTextures and the window rects are set up once here and read by OnGUI every frame
    /// afterwards.
    /// </summary>
    void Start()
    {
        basicButtons = new string[] { "THROW", "OPTIONS" };
        continueCancelButtons = new string[] { "CONTINUE", "CANCEL" };
        buttonArrangement = CreateCalculatorArrangement();
        rearrangedTextures = ArrangeTextures(buttonArrangement, calculatorButtonTextures);

        optionButtonContent = new GUIContent[optionButtonTextures.Length];
        for (int i = 0; i < optionButtonTextures.Length; i++)
        {
            optionButtonContent[i] = new GUIContent(optionButtonTextures[i]);
        }

        // The options and confirm windows share one rect; the add dice window holds the title,
        // the typed dice and the 3x4 keypad.
        resultsLabelRect = new Rect(10, 10, Screen.width - 20, 30);
        // The confirmation window is drawn in this same rect.
        optionsWindowRect = ClampWindow(CenterRect(200, 90));
        addDiceWindowRect = ClampWindow(CenterRect(200, 210));

        PrecalculateDiceMessage();
        // -1 when nothing is saved yet, which FixedUpdate reads as the first time in.
        backgroundIdx = PlayerPrefs.GetInt(KEY_BACKGROUND, -1);
    }


    void FixedUpdate()
    {
        // The first left click leaves the splash screen and throws three six-sided dice. Update
        // keeps the click for a frame when no physics step runs.
        if (ShowingSplashScreen)
        {
            if (Input.GetMouseButtonDown(0) || splashClicked)
            {
                ShowingSplashScreen = false;
                if (backgroundIdx == -1)
                {
                    RandomizeBackground(); //The first time in.
                }
                else
                {
                    // Restores the saved background index without picking a new one.
                    GetBackgroundOptions().CurrentIndex = backgroundIdx;
                }
                //The game objects are created on the first update
                AddDice(3, 6);
            }
        }
    }


    /// <summary>
    /// The click flag is set on any left click; FixedUpdate reads it only while the splash screen
    /// is up.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            splashClicked = true;
        }

        if (Screen.fullScreen == true)
        { //Set to a fake fullscreen instead of real fullscreen.
            Screen.fullScreen = false;
            // Forces a windowed 320x480 resolution each time fullscreen is switched on.
            Screen.SetResolution(320, 480, false);
        }
    }


    /// <summary>
    /// The skin and tint are set before the splash check, so they apply on every GUI pass. The
    /// results box is drawn only when at least one settled die reports a valid face.
    /// </summary>
    void OnGUI()
    {        
        GUI.skin = optionsDialogSkin;
        windowTint.a = 0.6f;

        if (ShowingSplashScreen)
        {
            return;
        }

        if (displayResults)
        {
            string resultString = GetResultString();
            if (resultString != "")
            {
                GUI.Box(resultsLabelRect, resultString);
            }
        }

        CreateBaseGUI();

    }

    void CreateBaseGUI()
    {
        // A bar 170 wide, centred horizontally, with its top 30 pixels above the bottom edge.
        Rect baseButtonsRect = new Rect((Screen.width / 2) - 85, Screen.height - 30, 170, 50);

        GUILayout.BeginArea(baseButtonsRect);
        GUILayout.BeginHorizontal();

        // With -1 as the selection, this returns the index clicked in this GUI pass, or -1 if
        // none.
        int basePressed = GUILayout.SelectionGrid(-1, basicButtons, basicButtons.Length, confirmButton, GUILayout.MinHeight(24));

        Texture2D soundBtn = (soundOn ? soundOnButtonTexture : soundOffButtonTexture);
        bool soundToggled = GUILayout.Button(soundBtn, confirmButton);

        if (soundToggled)
        {
            soundOn = !soundOn;
            TurnDieSoundOnOff(soundOn);
        }

        GUILayout.EndHorizontal();
        GUILayout.EndArea();


        //Handle main buttons pressed
        switch (basePressed)
        {
            case 0:
                //Throw dice button
                SpawnDice();
                break;
            case 1:
                //options button
                onOptions = !onOptions;
                if (onOptions)
                {
                    optionsWindowVisible = true;
                    InitDicePress();
                }
                else
                {
                    confirmationWindowVisible = false;
                    addDiceWindowVisible = false;
                    optionsWindowVisible = false;
                }
                break;
        }


        if (optionsWindowVisible)
        {
            GUI.BeginGroup(optionsWindowRect);

            Rect fullWindow = new Rect(0, 0, optionsWindowRect.width, optionsWindowRect.height);
            Rect closeButton = new Rect(fullWindow.width - 22, -3, 25, 25);
            Rect titleBox = new Rect(0, 0, fullWindow.width, 18);
            Rect gridBox = new Rect(5, 20, fullWindow.width - 10, fullWindow.height - 20);

            Color preTint = GUI.color;
            GUI.color = windowTint;
            GUI.Box(fullWindow, optionBoxTexture);
            GUI.color = preTint;
            if (GUI.Button(closeButton, closeButtonTexture))
            {
                optionsWindowVisible = false;
                onOptions = !onOptions;
            }
            GUI.Label(titleBox, "OPTIONS");

            // Three cells in one row: 0 opens the remove-all confirmation, 1 the add dice keypad,
            // 2 steps to the next background.
            int selected = GUI.SelectionGrid(gridBox, -1, optionButtonContent, 3);

            switch (selected)
            {
                case 0:
                    confirmationWindowVisible = true;
                    optionsWindowVisible = false;
                    break;
                case 1:
                    addDiceWindowVisible = true;
                    optionsWindowVisible = false;
                    break;
                case 2:
                    NextBackground();
                    break;
            }
            GUI.EndGroup();
        } //END OPTIONS SCREEN

        if (addDiceWindowVisible)
        {
            GUI.BeginGroup(addDiceWindowRect);

            Rect fullWindow = new Rect(0, 0, addDiceWindowRect.width, addDiceWindowRect.height);
            Rect closeButton = new Rect(fullWindow.width - 22, -3, 25, 25);
            Rect titleBox = new Rect(0, 0, fullWindow.width, 18);
            Rect incomingBox = new Rect(5, 25, fullWindow.width - 10, 10);
            Rect calcButtonBox = new Rect(5, 40, fullWindow.width - 10, fullWindow.height - 50);

            Color preTint = GUI.color;
            GUI.color = windowTint;
            GUI.Box(fullWindow, addDiceBoxTexture);
            GUI.color = preTint;
            GUI.Label(titleBox, maxDiceMessage);
            if (GUI.Button(closeButton, closeButtonTexture))
            {
                addDiceWindowVisible = false;
                onOptions = !onOptions;
            }

            GUI.Label(incomingBox, incomingDice);
            // After button 11 the grid index is used directly as the material index; otherwise it
            // is translated into a button value.
            Texture2D[] calcChoiceTextures = (diceTexturesVisible ? availableDiceTextures : rearrangedTextures);
            int calcButtonPressed = GUI.SelectionGrid(calcButtonBox, -1, calcChoiceTextures, 3);

            if (calcButtonPressed != -1)
            {
                int buttonIdx = (diceTexturesVisible ? calcButtonPressed : TranslateButtonIndex(calcButtonPressed, buttonArrangement));
                HandleCalculatorButtonPress(buttonIdx);
            }
            GUI.EndGroup();

        }//END ADD DICE

        if (confirmationWindowVisible)
        {
            // Reuses the options window rect, so confirmation appears in the same place the
            // options window occupied.
            GUI.BeginGroup(optionsWindowRect);

            Rect fullWindow = new Rect(0, 0, optionsWindowRect.width, optionsWindowRect.height);
            Rect closeButton = new Rect(fullWindow.width - 22, -3, 25, 25);
            Rect titleBox = new Rect(0, 0, fullWindow.width, 18);

            Color preTint = GUI.color;
            GUI.color = windowTint;
            GUI.Box(fullWindow, optionBoxTexture);
            GUI.color = preTint;
            if (GUI.Button(closeButton, closeButtonTexture))
            {
                confirmationWindowVisible = false;
                onOptions = !onOptions;
            }
            GUI.Label(titleBox, "CONFIRM");


            Rect confirmBox = new Rect(5, 20, 190, 30);
            GUI.Label(confirmBox, "Are you sure you wish to remove all dice?");

            //Confirm
            Rect confirmButtons = new Rect(45, 60, 110, 20);
            int confirmButtonPressed = GUI.SelectionGrid(confirmButtons, -1, continueCancelButtons, 2, confirmButton);
            // CONTINUE clears every die and CANCEL does not; both then return to the options
            // window.
            switch (confirmButtonPressed)
            {
                case -1:
                    break;
                case 0:
                    ClearDice();
                    confirmationWindowVisible = false;
                    optionsWindowVisible = true;
                    break;
                case 1:
                    confirmationWindowVisible = false;
                    optionsWindowVisible = true;
                    break;
            }
            
            GUI.EndGroup();


        }//END CONFIRM SCREEN
    }
}
