/*
 * Keeps a single persistent game controller that creates the player, holds a numeric game state
 * and turns each player's commands into actions every frame. Update reloads the camera if it is
 * lost, runs ExecuteCommands for each player, then calls CheckPlayer, which may call AddPlayer.
 * AddPlayer creates at most one player. It then calls LoadPlayerInfo, which copies saved
 * PlayerPrefs flags onto each player's character. ChangeState passes the state to every player,
 * and commands are acted on only in state 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{

    public GameObject playerPrefab;
    public Camera mainCamera;
    List<PlayerManager> playerList;
    /// <summary>
    /// Following the code's own comments, 0 means main menu and 1 means running. No other value
    /// makes ExecuteCommands act.
    /// </summary>
    public int state;
    int players;
    Settings settings;
    public int activeAreaID;

    public void ChangeState(int x)
    {
        state = x;
        ChangePlayersState(x);
    }

    void Awake()
    {
        // The count includes this object, so a second GameManager destroys itself and the first
        // one survives scene loads.
        if (FindObjectsOfType<GameManager>().Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject.transform);
        }
    }

    // Use this for initialization
    void Start()
    {
        mainCamera = FindObjectOfType<Camera>();
        players = 0;
        playerList = new List<PlayerManager>();
        activeAreaID = -1;
    }

    void ChangePlayersState(int x)
    {
        if (playerList != null && playerList.Count > 0)
        {
            foreach (PlayerManager p in playerList)
            {
                p.ChangeState(x);
            }
        }
    }

    void LoadCamera()
    {
        mainCamera = FindObjectOfType<UnityEngine.Camera>();
    }

    public void LoadPlayerInfo()
    {
        if (playerList.Count > 0)
        {
            foreach (PlayerManager p in playerList)
            {
                UpdatePlayer(p);
            }
        }
    }

    void UpdatePlayer(PlayerManager player)
    {
        // If the key is missing, it is written as 0 and the character field is left as it was.
        // Only later calls read the saved value.
        if (!PlayerPrefs.HasKey("Ada_Skill2"))
        {
            PlayerPrefs.SetInt("Ada_Skill2", 0);
        }
        else
        {
            if (PlayerPrefs.GetInt("Ada_Skill2") > 0)
            {
                Debug.Log("Player Manager: " + player);
                Debug.Log("Ada PathMovement: " + player);
                player.ada.character.isSkill2 = true;
            }
            else
            {
                player.ada.character.isSkill2 = false;
            }
        }

        //ADA WEAPON STATUS
        if (!PlayerPrefs.HasKey("Ada_Fire1"))
        {
            PlayerPrefs.SetInt("Ada_Fire1", 0);
        }
        else
        {
            if (PlayerPrefs.GetInt("Ada_Fire1") > 0)
            {
                player.ada.character.weaponState = true;
            }
            else
            {
                player.ada.character.weaponState = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!mainCamera)
        {
            LoadCamera();
        }

        foreach (PlayerManager p in playerList)
        {
            // This subtracts 1 from playerNumber to get the list index. It relies on AddPlayer
            // numbering players as list position + 1.
            ExecuteCommands(p.CheckCommands(), p.playerNumber - 1);
        }
        CheckPlayer();
    }

    void ExecuteCommands(List<Command> commands, int player)
    {
        bool move = false;
        // An empty command list stops horizontal movement in every state.
        if (commands.Count <= 0)
        {
            move = false;
            playerList[player].Move(0);
        }
        if (state == 0)//MainMenu
        {
        }
        else if (state == 1)//RunningState
        {
            foreach (Command c in commands)
            {
                if (c.type == "jump")
                {
                    playerList[player].Jump();
                }
                if (c.type == "down2")
                {
                    playerList[player].LookTo(2);
                }
                // The move flag keeps a later non-movement command from cancelling movement set
                // earlier in the same list. For [left2, jump], the character gets Move(-1) and
                // jump skips Move(0). For [jump, left2], Move(0) is called first and then
                // Move(-1).
                if (c.type == "left2")
                {
                    move = true;
                    playerList[player].Move(-1);
                }
                else if (c.type == "right2")
                {
                    move = true;
                    playerList[player].Move(1);
                }
                else if (!move)
                {
                    playerList[player].Move(0);
                }
                if (c.type == "up2")
                {
                    playerList[player].LookTo(0);
                }
                if (c.type == "skill2")
                {
                    playerList[player].Skill2();
                }
                if (c.type == "interact")
                {
                    playerList[player].Interact();
                }
                if (c.type == "fire1")
                {
                    playerList[player].BasicATK();
                }
                if (c.type == "forward")
                {
                    playerList[player].SwitchChar();
                }
            }
            // running is true only if a left2 or right2 command came in this frame.
            playerList[player].running = move;
        }
    }

    void CheckPlayer()
    {
        bool found = false;
        if (players < 4)
        {
            // An empty player list adds a player without a key press. The loop checks that device
            // 0 does not already have a player.
            if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return) || playerList.Count == 0)
            {
                foreach (PlayerManager p in playerList)
                {
                    if (p.device == 0)
                    {
                        found = true;
                    }
                }
                if (!found)
                {
                    AddPlayer(0);
                }
            }
        }
    }

    void AddPlayer(int device)
    {
        // players starts at 0 and only increases here, so only the first call creates a player.
        if (players < 1)
        {

            LoadCamera();
            GameObject newPlayer = Instantiate(playerPrefab);
            PlayerManager manager = newPlayer.GetComponent<PlayerManager>();
            // Player numbers are 1-based, matching the -1 applied in Update.
            manager.playerNumber = players + 1;
            manager.device = device;
            playerList.Add(manager);
            players++;
            LoadPlayerInfo();
            // The new player takes the current state, because ChangePlayersState only reaches
            // players that are already in the list.
            manager.ChangeState(state);
        }
    }

    void DeletePlayer(int playerNumber)
    {
        
    }
}
