/*
 * Keeps the player's state across scene loads and routes actions to one of two spawned characters,
 * Ada and Nature, only one of which is active at a time. ChangeState(1) either spawns both from
 * prefabs at a checkpoint or re-syncs the existing pair. SwitchChar shows one character and hides
 * the other at the same spot, passing over velocity and knockback and moving the camera. Action
 * methods forward to the active character only in state 1. Health, a fake-health buffer, lives,
 * pickups and timed buffs live here. Losing all health costs a life and reloads the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerManager : MonoBehaviour
{
    public InputManager playerInput;

    /// <summary>
    /// Copied every gameplay frame into the "running" animator flag of both characters.
    /// </summary>
    public bool running;

    public GameObject adaPref;
    public GameObject naturePref;

    public GameObject adaChar;
    public GameObject natureChar;

    public PlayerController ada;
    public PlayerController nature;

    /// <summary>
    /// Respawn point. A fresh spawn sets it from the SpawnerInit object; after a death it is kept,
    /// so the characters return to the last checkpoint.
    /// </summary>
    public Vector3 checkPointPos;
    public int checkPointID;

    /// <summary>
    /// 0 is the main screen, 1 gameplay and 2 inventory. Update and all action methods act only
    /// when the state is 1.
    /// </summary>
    public int state;

    string unlocks;

    public int playerNumber; //Jogador 1 ou 2
    public int device; // Teclado (keyboard) = 0 ou Gamepad = 1
    /// <summary>
    /// 0 means Ada is in control and 1 means Nature. SwitchChar flips it, and every action method
    /// dispatches on it.
    /// </summary>
    public int charActive;

    //Coordenadas
    GameObject newUnitFrame;

    // Atributos
    public float buffTime;
    public int health;
    public int maxHealth;
    /// <summary>
    /// Absorbs damage before health in Damage(int). Nature pickups fill it up to maxFakeHealth, and
    /// Revive resets it to 0.
    /// </summary>
    public int fakeHealth;
    public int maxFakeHealth;
    public int pickUpPoints;
    public int lives;
    /// <summary>
    /// Ada pickup points needed for one extra life. Points above the threshold carry over.
    /// </summary>
    public int pickUpThreshold;

    GameObject mainCamera;
    bool deathFlag;

    void Awake()
    {
        // The manager survives scene loads, so health, lives and the checkpoint persist through
        // RestartScene.
        DontDestroyOnLoad(gameObject.transform);
    }

    // Start is called before the first frame update
    void Start()
    {
        deathFlag = false;

        // Carrega os comandos do jogador
        playerInput = new InputManager();
        // The input manager is created, initialised and loaded for the chosen device before
        // anything polls it through CheckCommands.
        playerInput.InitDefault();
        playerInput.LoadDefault(device);
        playerInput.LoadKeys(device);
        playerInput.CheckCommands(device);

        //Carrega atributos
        lives = 3;

        pickUpPoints = 0;

        maxHealth = 6; // De 3 a 6 pontos de energia negativa
        health = maxHealth;
        fakeHealth = 0;
        buffTime = 0;
    }

    public void ChangeState(int x)
    {
        state = x;
        if (x == 0) // Tela Principal
        {

        }
        if (x == 1) // Gameplay
        {
            // When both character types are already in the scene, two switches leave the same
            // character in control. They also re-apply the enabled and disabled states and the
            // camera target. Otherwise a new pair is spawned.
            if (GameObject.FindObjectOfType<AdaController>() != null && GameObject.FindObjectOfType<NatureController>() != null)
            {
                SwitchChar();
                SwitchChar();
            }
            else
            {
                SpawnChar();
            }
        }
        if (x == 2) // Tela de Inventario
        {

        }
    }

    void DestroyChar()
    {
        Destroy(adaChar);
    }

    public void SwitchChar()
    {

        // The incoming character is enabled and given the outgoing one's velocity and knockback
        // before the outgoing one is disabled. It is then placed on the outgoing one's position,
        // so control seems to continue in one place.
        if (charActive == 1)
        {
            //Troca para Ada
            EnableChar(adaChar, 0, true);
            ada.body.velocity = nature.body.velocity;
            ada.knockbackForce = nature.knockbackForce;
            EnableChar(natureChar, 0, false);

            mainCamera.GetComponent<CameraController>().target = adaChar.transform;
            mainCamera.GetComponent<CameraController>().activate = true;

            adaChar.transform.position = natureChar.transform.position;
            charActive = 0;
        }
        else if (charActive == 0)
        {
            //Troca para Nature
            EnableChar(natureChar, 0, true);
            nature.body.velocity = ada.body.velocity;
            nature.knockbackForce = ada.knockbackForce;
            EnableChar(adaChar, 0, false);

            mainCamera.GetComponent<CameraController>().target = natureChar.transform;
            mainCamera.GetComponent<CameraController>().activate = true;

            charActive = 1;

            natureChar.transform.position = adaChar.transform.position;
        }
    }

    /// <summary>
    /// Only enableType 0 is handled; any other value changes nothing. It toggles the control
    /// script, collider, animator, coordinate tracking, coordinate label text and every child
    /// renderer, so a hidden character neither acts, collides nor shows.
    /// </summary>
    void EnableChar(GameObject character, int enableType, bool isEnable)
    {
        if(enableType == 0)
        {
            character.GetComponent<PlayerController>().enabled = isEnable;
            character.GetComponent<Collider>().enabled = isEnable;
            character.GetComponent<Animator>().enabled = isEnable;
            character.GetComponent<PlaneItem>().enabled = isEnable;
            // Toggles the text of the label object held by this character's coordinates component.
            character.GetComponent<PlayerController>().coordinates.coordinatesLabel.GetComponent<UnityEngine.UI.Text>().enabled = isEnable;

            Renderer[] r = character.transform.GetComponentsInChildren<Renderer>();
            foreach (Renderer ren in r)
            {
                ren.enabled = isEnable;
            }
        }
    }

    void SpawnChar()
    {
        adaChar = Instantiate(adaPref);

        if (!deathFlag) //Spawna no ponto inicial se nao estiver morrendo
        {
            checkPointPos = GameObject.FindGameObjectWithTag("SpawnerInit").transform.position;
            checkPointID = 0;
        }
        else
        {
            // After a death, checkPointPos is kept and the flag is cleared here, so the next fresh
            // spawn resets to SpawnerInit again.
            deathFlag = false;
        }
        
        adaChar.transform.position = checkPointPos;

        natureChar = Instantiate(naturePref);

        natureChar.transform.position = checkPointPos;

        // Takes the first Camera found, which must carry a CameraController.
        mainCamera = FindObjectOfType<Camera>().gameObject;
        mainCamera.GetComponent<CameraController>().target = natureChar.transform;
        mainCamera.GetComponent<CameraController>().activate = true;

        ada = adaChar.GetComponent<AdaController>();
        nature = natureChar.GetComponent<NatureController>();

        // Setting 1 and then switching leaves Ada active, with Nature hidden and the camera on
        // Ada.
        charActive = 1;
        SwitchChar();
        nature.manager = this;
        ada.manager = this;
    }

    public List<Command> CheckCommands()
    {
        List<Command> playerCommands = playerInput.CheckCommands(device);
        return playerCommands;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
        }

        if (state == 1) // Gameplay
        {
            ada.anim.SetBool("running", running);
            nature.anim.SetBool("running", running);

            // On the last life, Death leaves health at or below zero. This check then loads the
            // GameOver scene.
            if(health <= 0)
            {
                SceneManager.LoadScene("GameOver");
            }

            // The timer keeps falling below zero, so once no buff is active, DisableBuff runs
            // every gameplay frame.
            buffTime -= Time.deltaTime;
            if(buffTime <= 0)
            {
                DisableBuff();
            }
        }
    }

    void DisableBuff()
    {
        ada.buffSpeed = 0;
        nature.buffSpeed = 0;

        ada.buffDamage = 0;
        nature.buffDamage = 0;
    }

    /// <summary>
    /// Type 0 heals up to maxHealth, type 1 fills fake health up to maxFakeHealth and type 2 adds
    /// points toward extra lives; other types do nothing. Example: threshold 10, points 8, value 5
    /// gives 13, so one life is added and 3 points remain. At most one life is added per call.
    /// </summary>
    public void AddPickUp(int type, int value)
    {
        if(type == 0) //Compartilhavel entre os players
        {
            health += value;
            if (health > maxHealth)
            {
                health = maxHealth;
            }
        }
        if(type == 1) // PickUp Nature
        {
            fakeHealth += value;
            if(fakeHealth > maxFakeHealth)
            {
                fakeHealth = maxFakeHealth;
            }
        }
        if(type == 2) // PickUp Ada
        {
            pickUpPoints += value;
            if(pickUpPoints >= pickUpThreshold) // AddLive
            {
                pickUpPoints -= pickUpThreshold;
                lives++;
            
            }
        }
    }

    /// <summary>
    /// Type 1 sets the speed buff of both characters to 8, and type 2 sets their damage buff to 2.
    /// Any call resets the shared timer. An earlier buff of the other type is not cleared, so both
    /// end together when DisableBuff runs.
    /// </summary>
    public void SetBuff(int type, float time)
    {
        if (type == 1)
        {
            ada.buffSpeed = 8;
            nature.buffSpeed = 8;
        }
        if (type == 2)
        {
            ada.buffDamage = 2;
            nature.buffDamage = 2;
        }
        buffTime = time;
    }

    public void LookTo(int x)
    {
        if (charActive == 0)
        {
            ada.LookTo(x);
        }
        if (charActive == 1)
        {
            nature.LookTo(x);
        }
    }

    public void BasicATK()
    {
        if(state == 1)
        {
            if (charActive == 0)
            {
                ada.BasicATK();
            }

            if (charActive == 1)
            {
                nature.BasicATK();
            }
        }
    }

    public void Skill2()
    {
        if (state == 1)
        {
            if (charActive == 0) // Dash da Ada
            {
                if (ada.character.isSkill2)
                {
                    ada.body.velocity = Vector3.zero;
                    // The velocity is zeroed first so the dash force is not added to the current
                    // motion. A zero direction applies no force.
                    if (ada.direction > 0)
                    {
                        ada.MoveWithForce(450f);
                    }
                    if (ada.direction < 0)
                    {
                        ada.MoveWithForce(-450f);
                    }
                }
            }

            if (charActive == 1) // Shield da Nature
            {
                nature.ShieldActivate();
            }
        }
    }

    public void Jump()
    {
        if (state == 1)
        {
            if (charActive == 0)
            {
                // Nature jumps with more force than Ada: 45 against 30.
                ada.Jump(30f);
            }

            if (charActive == 1)
            {
                nature.Jump(45f);
            }
        }
    }

    public void Move(float dir)
    {
        if (state == 1)
        {
            if (charActive == 0)
            {
                ada.anim.SetBool("running", true);
                if (dir != 0)
                {
                    // Input is doubled. CharMove and LookSide run only for nonzero input, while
                    // Move and the running flag are applied on every call, even with 0.
                    ada.CharMove(dir * 2);
                }
                ada.Move(dir * 2);

                if (dir != 0)
                {
                    ada.LookSide(1);
                }
            }
            if (charActive == 1)
            {
                nature.anim.SetBool("running", true);
                if (dir != 0)
                {
                    nature.CharMove(dir * 2);
                }
                nature.Move(dir * 2);

                if (dir != 0)
                {
                    nature.LookSide(1);
                }
            }
        }
    }

    public void Interact()
    {
        if (state == 1)
        {
            if (charActive == 0)
            {
                ada.Interact();
            }

            if (charActive == 1)
            {
                nature.Interact();
            }
        }
    }

    /// <summary>
    /// Removes one health point without touching fake health. Death runs whenever health ends at or
    /// below zero, even if it was already there.
    /// </summary>
    public virtual void Damage() // Tira 1 vida
    {
        if (health > 0)
        {
            health--;
        }
        if(health <= 0)
        {
            Death();
        }
    }

    public virtual void Damage(int damage) // Tira N vida/s
    {
        if (health > 0)
        {
            if (fakeHealth > 0)
            {
                // Example: with fake health 2 and damage 5, fake health absorbs 2 and health loses
                // 3. With fake health 5 and damage 5, the else branch takes all of it from fake
                // health.
                if (fakeHealth < damage)
                {
                    damage -= fakeHealth;
                    fakeHealth = 0;
                    health -= damage;
                }
                else
                {
                    fakeHealth -= damage;
                }
            }
            else
            {
                health -= damage;
            }
        }
        if(health <= 0)
        {
            Death();
        }
    }

    void Death()
    {
        // On the last life, GameOver is called and health stays at or below zero. Otherwise the
        // active character is revived at the checkpoint and the scene reloads.
        lives--;
        if(lives <= 0)
        {
            GameOver();
        }
        else
        {
            // Set before the reload, so a later SpawnChar keeps checkPointPos instead of resetting
            // it to SpawnerInit.
            deathFlag = true;
            Revive();
            RestartScene();
        }
        
    }

    /// <summary>
    /// Only the active character is moved and revived. The other stays where it was until the next
    /// switch puts it on the active one's position.
    /// </summary>
    public void Revive()
    {
        if(charActive == 0)
        {
            ada.transform.position = checkPointPos;
            ada.Revive();
        }
        if (charActive == 1)
        {
            nature.transform.position = checkPointPos;
            nature.Revive();
        }

        health = maxHealth;
        fakeHealth = 0;
    }

    public void RestartScene() // reinicia a cena atual
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Resets the same stats as Start. The checkpoint, state and characters are left unchanged.
    /// </summary>
    public void Restart()
    {
        //Carrega atributos
        lives = 3;

        pickUpPoints = 0;

        maxHealth = 6; // De 3 a 6 pontos de energia negativa
        health = maxHealth;
        fakeHealth = 0;
        buffTime = 0;
    }

    public void GameOver()
    {
    }
}
