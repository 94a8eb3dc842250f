/*
 * Maps keyboard and joystick buttons to named game commands, with every binding stored in Unity
 * PlayerPrefs as the integer value of a KeyCode. There are two layers of keys. InitDefault writes
 * the defaults, which carry a Def_ prefix. The active bindings use Key_ for the keyboard and Joy1_
 * to Joy4_ for pads, and LoadDefault overwrites them from the defaults. LoadKeys then reads one
 * device's active bindings into the private KeyCode fields, and CheckCommands polls those fields,
 * a few fixed keys and named axes into a fresh list of Command objects. The expected order is
 * InitDefault, LoadDefault when resetting, LoadKeys, then CheckCommands each frame; device 0 is
 * the keyboard and 1 to 4 are pads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain C# class with no Update of its own, so the caller drives it and passes the device number
/// to each method that reads or writes bindings.
/// </summary>
public class InputManager
{
    public int devicetest;
    /// <summary>
    /// Active bindings for the selected device, filled by LoadKeys and polled by CheckCommands.
    /// Until LoadKeys runs, each one holds the enum default of 0, which is KeyCode.None.
    /// </summary>
    private KeyCode up, down, left, right, start, select, fire1, fire2, skill1, skill2, skill3, characterForward, characterBackward, interact, jump,
                    arrowUp, arrowDown, arrowLeft, arrowRight;

    /// <summary>
    /// Does no setup. InitDefault, LoadDefault and LoadKeys must run before CheckCommands sees any
    /// bound keys.
    /// </summary>
    public InputManager()
    { 

    }

    /// <summary>
    /// Writes the factory bindings for the keyboard and four pads into PlayerPrefs under Def_
    /// names. LoadDefault later copies them from there into the active keys.
    /// </summary>
    public void InitDefault()
    {
        // The Def_Keys flag lets the whole block run only once per PlayerPrefs store. After the
        // first run, later calls write nothing, even if some Def_ entries have since been deleted.
        if (!PlayerPrefs.HasKey("Def_Keys"))
        {
            // The flag is set before the individual keys, so one pass over the block writes the
            // full set.
            PlayerPrefs.SetInt("Def_Keys", 1);
            // Each default is written only if its key is missing, so an existing Def_ value is
            // never replaced. The integer cast lets LoadKeys cast it back to the same KeyCode.
            if (!PlayerPrefs.HasKey("Def_Key_up"))
            {
                PlayerPrefs.SetInt("Def_Key_up", (int)KeyCode.W);
            }
            if (!PlayerPrefs.HasKey("Def_Key_down"))
            {
                PlayerPrefs.SetInt("Def_Key_down", (int)KeyCode.S);
            }
            if (!PlayerPrefs.HasKey("Def_Key_left"))
            {
                PlayerPrefs.SetInt("Def_Key_left", (int)KeyCode.A);
            }
            if (!PlayerPrefs.HasKey("Def_Key_right"))
            {
                PlayerPrefs.SetInt("Def_Key_right", (int)KeyCode.D);
            }
            if (!PlayerPrefs.HasKey("Def_Key_start"))
            {
                PlayerPrefs.SetInt("Def_Key_start", (int)KeyCode.Return);
            }
            if (!PlayerPrefs.HasKey("Def_Key_select"))
            {
                PlayerPrefs.SetInt("Def_Key_select", (int)KeyCode.Tab);
            }
            if (!PlayerPrefs.HasKey("Def_Key_fire1"))
            {
                // Mouse buttons are KeyCodes too, so Mouse0 (the left button) is checked with the
                // same Input.GetKeyDown call as keyboard keys.
                PlayerPrefs.SetInt("Def_Key_fire1", (int)KeyCode.Mouse0);
            }
            if (!PlayerPrefs.HasKey("Def_Key_fire2"))
            {
                PlayerPrefs.SetInt("Def_Key_fire2", (int)KeyCode.Mouse0);
            }
            if (!PlayerPrefs.HasKey("Def_Key_skill1"))
            {
                PlayerPrefs.SetInt("Def_Key_skill1", (int)KeyCode.Mouse1);
            }
            if (!PlayerPrefs.HasKey("Def_Key_skill2"))
            {
                PlayerPrefs.SetInt("Def_Key_skill2", (int)KeyCode.LeftShift);
            }
            if (!PlayerPrefs.HasKey("Def_Key_skill3"))
            {
                PlayerPrefs.SetInt("Def_Key_skill3", (int)KeyCode.Mouse1);
            }
            if (!PlayerPrefs.HasKey("Def_Key_characterForward"))
            {
                PlayerPrefs.SetInt("Def_Key_characterForward", (int)KeyCode.Q);
            }
            if (!PlayerPrefs.HasKey("Def_Key_characterBackward"))
            {
                PlayerPrefs.SetInt("Def_Key_characterBackward", (int)KeyCode.Mouse1);
            }
            if (!PlayerPrefs.HasKey("Def_Key_interact"))
            {
                PlayerPrefs.SetInt("Def_Key_interact", (int)KeyCode.E);
            }
            if (!PlayerPrefs.HasKey("Def_Key_jump"))
            {
                PlayerPrefs.SetInt("Def_Key_jump", (int)KeyCode.Space);
            }
            // The arrow defaults reuse the WASD codes given to the movement keys above.
            if (!PlayerPrefs.HasKey("Def_Key_arrowUp"))
            {
                PlayerPrefs.SetInt("Def_Key_arrowUp", (int)KeyCode.W);
            }
            if (!PlayerPrefs.HasKey("Def_Key_arrowDown"))
            {
                PlayerPrefs.SetInt("Def_Key_arrowDown", (int)KeyCode.S);
            }
            if (!PlayerPrefs.HasKey("Def_Key_arrowLeft"))
            {
                PlayerPrefs.SetInt("Def_Key_arrowLeft", (int)KeyCode.A);
            }
            if (!PlayerPrefs.HasKey("Def_Key_arrowRight"))
            {
                PlayerPrefs.SetInt("Def_Key_arrowRight", (int)KeyCode.D);
            }

            //joystick
            if (!PlayerPrefs.HasKey("Def_Joy1_start"))
            {
                // Pad defaults have no direction entries, because CheckCommands reads pad
                // direction from named axes instead. Joystick1ButtonN codes match buttons on the
                // first pad only.
                PlayerPrefs.SetInt("Def_Joy1_start", (int)KeyCode.Joystick1Button7);
            }
            if (!PlayerPrefs.HasKey("Def_Joy1_select"))
            {
                PlayerPrefs.SetInt("Def_Joy1_select", (int)KeyCode.Joystick1Button6);
            }
            if (!PlayerPrefs.HasKey("Def_Joy1_fire1"))
            {
                PlayerPrefs.SetInt("Def_Joy1_fire1", (int)KeyCode.Joystick1Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy1_fire2"))
            {
                PlayerPrefs.SetInt("Def_Joy1_fire2", (int)KeyCode.Joystick1Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy1_skill1"))
            {
                PlayerPrefs.SetInt("Def_Joy1_skill1", (int)KeyCode.Joystick1Button1);
            }
            if (!PlayerPrefs.HasKey("Def_Joy1_skill2"))
            {
                PlayerPrefs.SetInt("Def_Joy1_skill2", (int)KeyCode.Joystick1Button1);
            }
            if (!PlayerPrefs.HasKey("Def_Joy1_skill3"))
            {
                PlayerPrefs.SetInt("Def_Joy1_skill3", (int)KeyCode.Joystick1Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy1_characterForward"))
            {
                PlayerPrefs.SetInt("Def_Joy1_characterForward", (int)KeyCode.Joystick1Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy1_characterBackward"))
            {
                PlayerPrefs.SetInt("Def_Joy1_characterBackward", (int)KeyCode.Joystick1Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy1_interact"))
            {
                PlayerPrefs.SetInt("Def_Joy1_interact", (int)KeyCode.Joystick1Button3);
            }
            if (!PlayerPrefs.HasKey("Def_Joy1_jump"))
            {
                PlayerPrefs.SetInt("Def_Joy1_jump", (int)KeyCode.Joystick1Button0);
            }

            //joystick 2
            if (!PlayerPrefs.HasKey("Def_Joy2_start"))
            {
                // Joystick2ButtonN codes tie these defaults to the second pad, so presses on other
                // pads do not match them.
                PlayerPrefs.SetInt("Def_Joy2_start", (int)KeyCode.Joystick2Button7);
            }
            if (!PlayerPrefs.HasKey("Def_Joy2_select"))
            {
                PlayerPrefs.SetInt("Def_Joy2_select", (int)KeyCode.Joystick2Button6);
            }
            if (!PlayerPrefs.HasKey("Def_Joy2_fire1"))
            {
                PlayerPrefs.SetInt("Def_Joy2_fire1", (int)KeyCode.Joystick2Button0);
            }
            if (!PlayerPrefs.HasKey("Def_Joy2_fire2"))
            {
                PlayerPrefs.SetInt("Def_Joy2_fire2", (int)KeyCode.Joystick2Button0);
            }
            if (!PlayerPrefs.HasKey("Def_Joy2_skill1"))
            {
                PlayerPrefs.SetInt("Def_Joy2_skill1", (int)KeyCode.Joystick2Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy2_skill2"))
            {
                PlayerPrefs.SetInt("Def_Joy2_skill2", (int)KeyCode.Joystick2Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy2_skill3"))
            {
                PlayerPrefs.SetInt("Def_Joy2_skill3", (int)KeyCode.Joystick2Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy2_characterForward"))
            {
                PlayerPrefs.SetInt("Def_Joy2_characterForward", (int)KeyCode.Joystick2Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy2_characterBackward"))
            {
                PlayerPrefs.SetInt("Def_Joy2_characterBackward", (int)KeyCode.Joystick2Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy2_interact"))
            {
                PlayerPrefs.SetInt("Def_Joy2_interact", (int)KeyCode.Joystick2Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy2_jump"))
            {
                PlayerPrefs.SetInt("Def_Joy2_jump", (int)KeyCode.Joystick2Button2);
            }

            //joystick 3
            if (!PlayerPrefs.HasKey("Def_Joy3_start"))
            {
                // The third pad's defaults use Joystick3ButtonN codes in the same layout.
                PlayerPrefs.SetInt("Def_Joy3_start", (int)KeyCode.Joystick3Button7);
            }
            if (!PlayerPrefs.HasKey("Def_Joy3_select"))
            {
                PlayerPrefs.SetInt("Def_Joy3_select", (int)KeyCode.Joystick3Button6);
            }
            if (!PlayerPrefs.HasKey("Def_Joy3_fire1"))
            {
                PlayerPrefs.SetInt("Def_Joy3_fire1", (int)KeyCode.Joystick3Button0);
            }
            if (!PlayerPrefs.HasKey("Def_Joy3_fire2"))
            {
                PlayerPrefs.SetInt("Def_Joy3_fire2", (int)KeyCode.Joystick3Button0);
            }
            if (!PlayerPrefs.HasKey("Def_Joy3_skill1"))
            {
                PlayerPrefs.SetInt("Def_Joy3_skill1", (int)KeyCode.Joystick3Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy3_skill2"))
            {
                PlayerPrefs.SetInt("Def_Joy3_skill2", (int)KeyCode.Joystick3Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy3_skill3"))
            {
                PlayerPrefs.SetInt("Def_Joy3_skill3", (int)KeyCode.Joystick3Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy3_characterForward"))
            {
                PlayerPrefs.SetInt("Def_Joy3_characterForward", (int)KeyCode.Joystick3Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy3_characterBackward"))
            {
                PlayerPrefs.SetInt("Def_Joy3_characterBackward", (int)KeyCode.Joystick3Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy3_interact"))
            {
                PlayerPrefs.SetInt("Def_Joy3_interact", (int)KeyCode.Joystick3Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy3_jump"))
            {
                PlayerPrefs.SetInt("Def_Joy3_jump", (int)KeyCode.Joystick3Button2);
            }

            //joystick 4

            if (!PlayerPrefs.HasKey("Def_Joy4_start"))
            {
                // The fourth pad's defaults use Joystick4ButtonN codes in the same layout.
                PlayerPrefs.SetInt("Def_Joy4_start", (int)KeyCode.Joystick4Button7);
            }
            if (!PlayerPrefs.HasKey("Def_Joy4_select"))
            {
                PlayerPrefs.SetInt("Def_Joy4_select", (int)KeyCode.Joystick4Button6);
            }
            if (!PlayerPrefs.HasKey("Def_Joy4_fire1"))
            {
                PlayerPrefs.SetInt("Def_Joy4_fire1", (int)KeyCode.Joystick4Button0);
            }
            if (!PlayerPrefs.HasKey("Def_Joy4_fire2"))
            {
                PlayerPrefs.SetInt("Def_Joy4_fire2", (int)KeyCode.Joystick4Button0);
            }
            if (!PlayerPrefs.HasKey("Def_Joy4_skill1"))
            {
                PlayerPrefs.SetInt("Def_Joy4_skill1", (int)KeyCode.Joystick4Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy4_skill2"))
            {
                PlayerPrefs.SetInt("Def_Joy4_skill2", (int)KeyCode.Joystick4Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy4_skill3"))
            {
                PlayerPrefs.SetInt("Def_Joy4_skill3", (int)KeyCode.Joystick4Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy4_characterForward"))
            {
                PlayerPrefs.SetInt("Def_Joy4_characterForward", (int)KeyCode.Joystick4Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy4_characterBackward"))
            {
                PlayerPrefs.SetInt("Def_Joy4_characterBackward", (int)KeyCode.Joystick4Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy4_interact"))
            {
                PlayerPrefs.SetInt("Def_Joy4_interact", (int)KeyCode.Joystick4Button2);
            }
            if (!PlayerPrefs.HasKey("Def_Joy4_jump"))
            {
                PlayerPrefs.SetInt("Def_Joy4_jump", (int)KeyCode.Joystick4Button2);
            }
        }
    }

    /// <summary>
    /// Resets one device's active bindings by copying each Def_ value into the key of the same name
    /// without the prefix. Device 0 copies 19 keyboard entries and devices 1 to 4 copy 11 pad
    /// entries each; any other number changes nothing. PlayerPrefs.GetInt returns 0 for a missing
    /// key, so running this before InitDefault stores 0, which is KeyCode.None. LoadKeys must run
    /// afterwards for the fields to change.
    /// </summary>
    public void LoadDefault(int inputDevice)
    {
        
        // The if blocks are separate tests, but only one can match a given device number.
        if (inputDevice == 0)
        {
            // Example: once defaults exist, Key_up gets the integer for KeyCode.W, and LoadKeys
            // casts it back to W.
            PlayerPrefs.SetInt("Key_up", PlayerPrefs.GetInt("Def_Key_up"));
            PlayerPrefs.SetInt("Key_down", PlayerPrefs.GetInt("Def_Key_down"));
            PlayerPrefs.SetInt("Key_left", PlayerPrefs.GetInt("Def_Key_left"));
            PlayerPrefs.SetInt("Key_right", PlayerPrefs.GetInt("Def_Key_right"));
            PlayerPrefs.SetInt("Key_start", PlayerPrefs.GetInt("Def_Key_start"));
            PlayerPrefs.SetInt("Key_select", PlayerPrefs.GetInt("Def_Key_select"));
            PlayerPrefs.SetInt("Key_fire1", PlayerPrefs.GetInt("Def_Key_fire1"));
            PlayerPrefs.SetInt("Key_fire2", PlayerPrefs.GetInt("Def_Key_fire2"));
            PlayerPrefs.SetInt("Key_skill1", PlayerPrefs.GetInt("Def_Key_skill1"));
            PlayerPrefs.SetInt("Key_skill2", PlayerPrefs.GetInt("Def_Key_skill2"));
            PlayerPrefs.SetInt("Key_skill3", PlayerPrefs.GetInt("Def_Key_skill3"));
            PlayerPrefs.SetInt("Key_characterForward", PlayerPrefs.GetInt("Def_Key_characterForward"));
            PlayerPrefs.SetInt("Key_characterBackward", PlayerPrefs.GetInt("Def_Key_characterBackward"));
            PlayerPrefs.SetInt("Key_interact", PlayerPrefs.GetInt("Def_Key_interact"));
            PlayerPrefs.SetInt("Key_jump", PlayerPrefs.GetInt("Def_Key_jump"));
            PlayerPrefs.SetInt("Key_arrowUp", PlayerPrefs.GetInt("Def_Key_arrowUp"));
            PlayerPrefs.SetInt("Key_arrowDown", PlayerPrefs.GetInt("Def_Key_arrowDown"));
            PlayerPrefs.SetInt("Key_arrowLeft", PlayerPrefs.GetInt("Def_Key_arrowLeft"));
            PlayerPrefs.SetInt("Key_arrowRight", PlayerPrefs.GetInt("Def_Key_arrowRight"));
        }

        // The first pad gets its 11 button bindings back. Directions are not stored, since they
        // come from axes.
        if(inputDevice == 1)
        {
          
            PlayerPrefs.SetInt("Joy1_start", PlayerPrefs.GetInt("Def_Joy1_start"));
            PlayerPrefs.SetInt("Joy1_select", PlayerPrefs.GetInt("Def_Joy1_select"));
            PlayerPrefs.SetInt("Joy1_fire1", PlayerPrefs.GetInt("Def_Joy1_fire1"));
            PlayerPrefs.SetInt("Joy1_fire2", PlayerPrefs.GetInt("Def_Joy1_fire2"));
            PlayerPrefs.SetInt("Joy1_skill1", PlayerPrefs.GetInt("Def_Joy1_skill1"));
            PlayerPrefs.SetInt("Joy1_skill2", PlayerPrefs.GetInt("Def_Joy1_skill2"));
            PlayerPrefs.SetInt("Joy1_skill3", PlayerPrefs.GetInt("Def_Joy1_skill3"));
            PlayerPrefs.SetInt("Joy1_characterForward", PlayerPrefs.GetInt("Def_Joy1_characterForward"));
            PlayerPrefs.SetInt("Joy1_characterBackward", PlayerPrefs.GetInt("Def_Joy1_characterBackward"));
            PlayerPrefs.SetInt("Joy1_interact", PlayerPrefs.GetInt("Def_Joy1_interact"));
            PlayerPrefs.SetInt("Joy1_jump", PlayerPrefs.GetInt("Def_Joy1_jump"));
            
        }
        // Same copy for the second pad's Joy2_ keys.
        if (inputDevice == 2)
        {

            PlayerPrefs.SetInt("Joy2_start", PlayerPrefs.GetInt("Def_Joy2_start"));
            PlayerPrefs.SetInt("Joy2_select", PlayerPrefs.GetInt("Def_Joy2_select"));
            PlayerPrefs.SetInt("Joy2_fire1", PlayerPrefs.GetInt("Def_Joy2_fire1"));
            PlayerPrefs.SetInt("Joy2_fire2", PlayerPrefs.GetInt("Def_Joy2_fire2"));
            PlayerPrefs.SetInt("Joy2_skill1", PlayerPrefs.GetInt("Def_Joy2_skill1"));
            PlayerPrefs.SetInt("Joy2_skill2", PlayerPrefs.GetInt("Def_Joy2_skill2"));
            PlayerPrefs.SetInt("Joy2_skill3", PlayerPrefs.GetInt("Def_Joy2_skill3"));
            PlayerPrefs.SetInt("Joy2_characterForward", PlayerPrefs.GetInt("Def_Joy2_characterForward"));
            PlayerPrefs.SetInt("Joy2_characterBackward", PlayerPrefs.GetInt("Def_Joy2_characterBackward"));
            PlayerPrefs.SetInt("Joy2_interact", PlayerPrefs.GetInt("Def_Joy2_interact"));
            PlayerPrefs.SetInt("Joy2_jump", PlayerPrefs.GetInt("Def_Joy2_jump"));

        }
        // Same copy for the third pad's Joy3_ keys.
        if (inputDevice == 3)
        {

            PlayerPrefs.SetInt("Joy3_start", PlayerPrefs.GetInt("Def_Joy3_start"));
            PlayerPrefs.SetInt("Joy3_select", PlayerPrefs.GetInt("Def_Joy3_select"));
            PlayerPrefs.SetInt("Joy3_fire1", PlayerPrefs.GetInt("Def_Joy3_fire1"));
            PlayerPrefs.SetInt("Joy3_fire2", PlayerPrefs.GetInt("Def_Joy3_fire2"));
            PlayerPrefs.SetInt("Joy3_skill1", PlayerPrefs.GetInt("Def_Joy3_skill1"));
            PlayerPrefs.SetInt("Joy3_skill2", PlayerPrefs.GetInt("Def_Joy3_skill2"));
            PlayerPrefs.SetInt("Joy3_skill3", PlayerPrefs.GetInt("Def_Joy3_skill3"));
            PlayerPrefs.SetInt("Joy3_characterForward", PlayerPrefs.GetInt("Def_Joy3_characterForward"));
            PlayerPrefs.SetInt("Joy3_characterBackward", PlayerPrefs.GetInt("Def_Joy3_characterBackward"));
            PlayerPrefs.SetInt("Joy3_interact", PlayerPrefs.GetInt("Def_Joy3_interact"));
            PlayerPrefs.SetInt("Joy3_jump", PlayerPrefs.GetInt("Def_Joy3_jump"));

        }
        // Same copy for the fourth pad's Joy4_ keys.
        if (inputDevice == 4)
        {

            PlayerPrefs.SetInt("Joy4_start", PlayerPrefs.GetInt("Def_Joy4_start"));
            PlayerPrefs.SetInt("Joy4_select", PlayerPrefs.GetInt("Def_Joy4_select"));
            PlayerPrefs.SetInt("Joy4_fire1", PlayerPrefs.GetInt("Def_Joy4_fire1"));
            PlayerPrefs.SetInt("Joy4_fire2", PlayerPrefs.GetInt("Def_Joy4_fire2"));
            PlayerPrefs.SetInt("Joy4_skill1", PlayerPrefs.GetInt("Def_Joy4_skill1"));
            PlayerPrefs.SetInt("Joy4_skill2", PlayerPrefs.GetInt("Def_Joy4_skill2"));
            PlayerPrefs.SetInt("Joy4_skill3", PlayerPrefs.GetInt("Def_Joy4_skill3"));
            PlayerPrefs.SetInt("Joy4_characterForward", PlayerPrefs.GetInt("Def_Joy4_characterForward"));
            PlayerPrefs.SetInt("Joy4_characterBackward", PlayerPrefs.GetInt("Def_Joy4_characterBackward"));
            PlayerPrefs.SetInt("Joy4_interact", PlayerPrefs.GetInt("Def_Joy4_interact"));
            PlayerPrefs.SetInt("Joy4_jump", PlayerPrefs.GetInt("Def_Joy4_jump"));

        }
    }

    /// <summary>
    /// Reads one device's active bindings from PlayerPrefs into the fields that CheckCommands
    /// polls. It must run after LoadDefault or any rebinding before new bindings take effect. A
    /// missing key reads as 0, which is KeyCode.None. Any device number other than 0 to 4 leaves
    /// every field as it was.
    /// </summary>
    public void LoadKeys(int inputDevice)
    {
        if (inputDevice == 0)
        {
            // Each stored integer is cast straight back to a KeyCode. A value with no matching
            // enum member still casts, but it matches no real key.
            up = (KeyCode)PlayerPrefs.GetInt("Key_up");
            down = (KeyCode)PlayerPrefs.GetInt("Key_down");
            left = (KeyCode)PlayerPrefs.GetInt("Key_left");
            right = (KeyCode)PlayerPrefs.GetInt("Key_right");
            start = (KeyCode)PlayerPrefs.GetInt("Key_start");
            select = (KeyCode)PlayerPrefs.GetInt("Key_select");
            fire1 = (KeyCode)PlayerPrefs.GetInt("Key_fire1");
            fire2 = (KeyCode)PlayerPrefs.GetInt("Key_fire2");
            skill1 = (KeyCode)PlayerPrefs.GetInt("Key_skill1");
            skill2 = (KeyCode)PlayerPrefs.GetInt("Key_skill2");
            skill3 = (KeyCode)PlayerPrefs.GetInt("Key_skill3");
            characterForward = (KeyCode)PlayerPrefs.GetInt("Key_characterForward");
            characterBackward = (KeyCode)PlayerPrefs.GetInt("Key_characterBackward");
            interact = (KeyCode)PlayerPrefs.GetInt("Key_interact");
            jump = (KeyCode)PlayerPrefs.GetInt("Key_jump");
            arrowUp = (KeyCode)PlayerPrefs.GetInt("Key_arrowUp");
            arrowDown = (KeyCode)PlayerPrefs.GetInt("Key_arrowDown");
            arrowLeft = (KeyCode)PlayerPrefs.GetInt("Key_arrowLeft");
            arrowRight = (KeyCode)PlayerPrefs.GetInt("Key_arrowRight");
        }
        // Pad branches leave up, down, left, right and the arrow fields untouched, so those keep
        // whatever an earlier keyboard load set.
        if (inputDevice == 1)
        {        
            start = (KeyCode)PlayerPrefs.GetInt("Joy1_start");
            select = (KeyCode)PlayerPrefs.GetInt("Joy1_select");
            fire1 = (KeyCode)PlayerPrefs.GetInt("Joy1_fire1");
            fire2 = (KeyCode)PlayerPrefs.GetInt("Joy1_fire2");
            skill1 = (KeyCode)PlayerPrefs.GetInt("Joy1_skill1");
            skill2 = (KeyCode)PlayerPrefs.GetInt("Joy1_skill2");
            skill3 = (KeyCode)PlayerPrefs.GetInt("Joy1_skill3");
            characterForward = (KeyCode)PlayerPrefs.GetInt("Joy1_characterForward");
            characterBackward = (KeyCode)PlayerPrefs.GetInt("Joy1_characterBackward");
            interact = (KeyCode)PlayerPrefs.GetInt("Joy1_interact");
            jump = (KeyCode)PlayerPrefs.GetInt("Joy1_jump");

        }
        // The second pad fills the same button fields from its Joy2_ keys, replacing any earlier
        // device's values.
        if (inputDevice == 2)
        {      

            start = (KeyCode)PlayerPrefs.GetInt("Joy2_start");
            select = (KeyCode)PlayerPrefs.GetInt("Joy2_select");
            fire1 = (KeyCode)PlayerPrefs.GetInt("Joy2_fire1"); 
            fire2 = (KeyCode)PlayerPrefs.GetInt("Joy2_fire2"); 
            skill1 = (KeyCode)PlayerPrefs.GetInt("Joy2_skill1");
            skill2 = (KeyCode)PlayerPrefs.GetInt("Joy2_skill2");
            skill3 = (KeyCode)PlayerPrefs.GetInt("Joy2_skill3");
            characterForward = (KeyCode)PlayerPrefs.GetInt("Joy2_characterForward");
            characterBackward = (KeyCode)PlayerPrefs.GetInt("Joy2_characterBackward");
            interact = (KeyCode)PlayerPrefs.GetInt("Joy2_interact");
            jump = (KeyCode)PlayerPrefs.GetInt("Joy2_jump");

        }
        // The third pad fills the button fields from its Joy3_ keys.
        if (inputDevice == 3)
        {   
            start = (KeyCode)PlayerPrefs.GetInt("Joy3_start");
            select = (KeyCode)PlayerPrefs.GetInt("Joy3_select");
            fire1 = (KeyCode)PlayerPrefs.GetInt("Joy3_fire1");
            fire2 = (KeyCode)PlayerPrefs.GetInt("Joy3_fire2");
            skill1 = (KeyCode)PlayerPrefs.GetInt("Joy3_skill1");
            skill2 = (KeyCode)PlayerPrefs.GetInt("Joy3_skill2");
            skill3 = (KeyCode)PlayerPrefs.GetInt("Joy3_skill3");
            characterForward = (KeyCode)PlayerPrefs.GetInt("Joy3_characterForward");
            characterBackward = (KeyCode)PlayerPrefs.GetInt("Joy3_characterBackward");
            interact = (KeyCode)PlayerPrefs.GetInt("Joy3_interact");
            jump = (KeyCode)PlayerPrefs.GetInt("Joy3_jump");
        }
        // The fourth pad fills the button fields from its Joy4_ keys.
        if (inputDevice == 4)
        {
  
            start = (KeyCode)PlayerPrefs.GetInt("Joy4_start");
            select = (KeyCode)PlayerPrefs.GetInt("Joy4_select");
            fire1 = (KeyCode)PlayerPrefs.GetInt("Joy4_fire1");
            fire2 = (KeyCode)PlayerPrefs.GetInt("Joy4_fire2");
            skill1 = (KeyCode)PlayerPrefs.GetInt("Joy4_skill1");
            skill2 = (KeyCode)PlayerPrefs.GetInt("Joy4_skill2");
            skill3 = (KeyCode)PlayerPrefs.GetInt("Joy4_skill3");
            characterForward = (KeyCode)PlayerPrefs.GetInt("Joy4_characterForward");
            characterBackward = (KeyCode)PlayerPrefs.GetInt("Joy4_characterBackward");
            interact = (KeyCode)PlayerPrefs.GetInt("Joy4_interact");
            jump = (KeyCode)PlayerPrefs.GetInt("Joy4_jump");

        }
    }

    /// <summary>
    /// Polls Unity input for one device and returns a new list holding one Command per triggered
    /// check, in the order the checks appear. An empty list means nothing fired. Each Command
    /// carries a type string and a value: 1 for buttons, or the stick tilt size for axes. Call it
    /// once per frame, because GetKeyDown is true only on the frame a key goes down, and presses
    /// are missed between calls.
    /// </summary>
    public List<Command> CheckCommands(int inputDevice)
    {

        // A new list on every call, so no command carries over from one frame to the next.
        List<Command> commands = new List<Command>();

        // Keyboard branch. Direction checks combine the bound key with a fixed arrow key, so both
        // can steer.
        if (inputDevice == 0)
        { 
            // GetKey is true on every frame the key is held, giving the types that end in 2. The
            // two keys are joined with OR, so holding W and UpArrow together still adds only one
            // up2.
            if ( Input.GetKey(up) || Input.GetKey(KeyCode.UpArrow) )
            {
                Command up2 = new Command();
                up2.value = 1;
                up2.type = "up2";
                commands.Add(up2);
            }

            // A held down key reports down2 with value 1.
            if (Input.GetKey(down) || Input.GetKey(KeyCode.DownArrow))
            {
                Command down2 = new Command();
                down2.value = 1;
                down2.type = "down2";
                commands.Add(down2);
            }

            // A held left key reports left2.
            if (Input.GetKey(left) || Input.GetKey(KeyCode.LeftArrow))
            {
                Command left2 = new Command();
                left2.value = 1;
                left2.type = "left2";
                commands.Add(left2);
            }

            // A held right key reports right2.
            if (Input.GetKey(right) || Input.GetKey(KeyCode.RightArrow))
            {
                Command right2 = new Command();
                right2.value = 1;
                right2.type = "right2";
                commands.Add(right2);
            }
            // GetKeyDown is true only on the first frame of a press, giving the types that end in
            // 1. On that frame the list holds both up2 and up1, so the consumer sees the press and
            // the hold together.
            if (Input.GetKeyDown(up) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                Command up1 = new Command();
                up1.value = 1;
                up1.type = "up1";
                commands.Add(up1);
            }

            // The first frame of a down press reports down1.
            if (Input.GetKeyDown(down) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                Command down1 = new Command();
                down1.value = 1;
                down1.type = "down1";
                commands.Add(down1);
            }

            // The first frame of a left press reports left1.
            if (Input.GetKeyDown(left) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                Command left1 = new Command();
                left1.value = 1;
                left1.type = "left1";
                commands.Add(left1);
            }

            // The first frame of a right press reports right1.
            if (Input.GetKeyDown(right) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                Command right1 = new Command();
                right1.value = 1;
                right1.type = "right1";
                commands.Add(right1);
            }

            // Actions from here on fire once per press, not while held.
            if (Input.GetKeyDown(jump))
            {
                Command jumpA = new Command();
                jumpA.value = 1;
                jumpA.type = "jump";
                commands.Add(jumpA);
            }
            // The start binding, Return by default, reports start on the frame it goes down.
            if (Input.GetKeyDown(start))
            {
                Command startA = new Command();
                startA.value = 1;
                startA.type = "start";
                commands.Add(startA);
            }
            // The select binding, Tab by default, reports select on the frame it goes down.
            if (Input.GetKeyDown(select))
            {
                Command selectA = new Command();
                selectA.value = 1;
                selectA.type = "select";
                commands.Add(selectA);
            }
            // F is a fixed second key for fire1 on the keyboard, alongside the bound key. Pressing
            // both in the same frame still adds only one fire1.
            if (Input.GetKeyDown(fire1) || Input.GetKeyDown(KeyCode.F))
            {
                Command fire1A = new Command();
                fire1A.value = 1;
                fire1A.type = "fire1";
                commands.Add(fire1A);
            }   
            // The skill2 binding, LeftShift by default, reports skill2.
            if (Input.GetKeyDown(skill2))
            {
                Command skill2A = new Command();
                skill2A.value = 1;
                skill2A.type = "skill2";
                commands.Add(skill2A);
            }
            // The interact binding, E by default, reports interact.
            if (Input.GetKeyDown(interact))
            {
                Command interactA = new Command();
                interactA.value = 1;
                interactA.type = "interact";
                commands.Add(interactA);
            }
            // The characterForward binding, Q by default, reports the type forward.
            if (Input.GetKeyDown(characterForward))
            {
                Command forward = new Command();
                forward.value = 1;
                forward.type = "forward";
                commands.Add(forward);
            }

        }


        // First pad branch. Horizontal movement comes from the Xaxis1 axis and actions from the
        // pad's button fields.
        if (inputDevice == 1)
        {
            // On this pad the jump binding reports the type up, not jump, so consumers of pad 1
            // must treat up as the jump action.
            if (Input.GetKeyDown(jump))
            {
                Command up = new Command();
                up.value = 1;
                up.type = "up";
                commands.Add(up);
            }
            // Axis names must exist in the project's Input Manager settings, or Input.GetAxis
            // throws an ArgumentException. The 0.3 threshold is a dead zone, so a smaller tilt in
            // either direction adds nothing.
            if ( Input.GetAxis("Xaxis1") < -0.3)
            {
                Command left = new Command();
                // The value is the size of the tilt. For example, Xaxis1 at -0.75 gives a left
                // command with value 0.75, so left and right values are both positive.
                left.value = Input.GetAxis("Xaxis1") * -1;
                left.type = "left";
                commands.Add(left);
            }
            // A positive tilt past 0.3 reports right with the raw axis value. For example, 0.6
            // gives value 0.6.
            if (Input.GetAxis("Xaxis1") > 0.3)
            {
                Command right = new Command();
                right.value = Input.GetAxis("Xaxis1");
                right.type = "right";
                commands.Add(right);
            }

            // Pad buttons report value 1, just as keyboard keys do.
            if (Input.GetKeyDown(start))
            {
                Command startA = new Command();
                startA.value = 1;
                startA.type = "start";
                commands.Add(startA);
            }
            // The select binding reports select on the frame its button goes down.
            if (Input.GetKeyDown(select))
            {
                Command selectA = new Command();
                selectA.value = 1;
                selectA.type = "select";
                commands.Add(selectA);
            }
            // The fire1 binding reports fire1 on the frame its button goes down.
            if (Input.GetKeyDown(fire1))
            {
                Command fire1A = new Command();
                fire1A.value = 1;
                fire1A.type = "fire1";
                commands.Add(fire1A);
            }
            
            
            // Unlike the keyboard branch, this pad also polls skill1.
            if (Input.GetKeyDown(skill1))
            {
                Command skill1A = new Command();
                skill1A.value = 1;
                skill1A.type = "skill1";
                commands.Add(skill1A);
            }
            // The skill2 binding reports skill2.
            if (Input.GetKeyDown(skill2))
            {
                Command skill2A = new Command();
                skill2A.value = 1;
                skill2A.type = "skill2";
                commands.Add(skill2A);
            }
            // The interact binding reports interact.
            if (Input.GetKeyDown(interact))
            {
                Command interactA = new Command();
                interactA.value = 1;
                interactA.type = "interact";
                commands.Add(interactA);
            }
        }
        // Second pad branch. It reads both Yaxis2 and Xaxis2, so it reports all four directions,
        // each scaled by tilt.
        if (inputDevice == 2)
        {
            // A negative Yaxis2 is reported as up and a positive one as down, so the sign
            // convention set for that axis in the Input Manager decides which stick direction
            // counts as up. For example, -0.5 gives up with value 0.5.
            if (Input.GetAxis("Yaxis2") < -0.3)
            {
                Command up2 = new Command();
                up2.value = Input.GetAxis("Yaxis2") * -1;
                up2.type = "up";
                commands.Add(up2);
            }
            // A positive Y tilt past the dead zone reports down with the raw value.
            if (Input.GetAxis("Yaxis2") > 0.3)
            {
                Command down2 = new Command();
                down2.value = Input.GetAxis("Yaxis2");
                down2.type = "down";
                commands.Add(down2);
            }
            // The X axis follows the same rule as pad 1: -0.4 gives left with value 0.4.
            if (Input.GetAxis("Xaxis2") < -0.3)
            {
                Command left2 = new Command();
                left2.value = Input.GetAxis("Xaxis2") * -1;
                left2.type = "left";
                commands.Add(left2);
            }
            // A positive X tilt past 0.3 reports right.
            if (Input.GetAxis("Xaxis2") > 0.3)
            {
                Command right2 = new Command();
                right2.value = Input.GetAxis("Xaxis2");
                right2.type = "right";
                commands.Add(right2);
            }
            // The second pad's start, select, fire1, skill1, skill2 and interact bindings are
            // polled the same way as the first pad's.
            if (Input.GetKeyDown(start))
            {
                Command startA = new Command();
                startA.value = 1;
                startA.type = "start";
                commands.Add(startA);
            }
            // The select binding reports select.
            if (Input.GetKeyDown(select))
            {
                Command selectA = new Command();
                selectA.value = 1;
                selectA.type = "select";
                commands.Add(selectA);
            }
            // The fire1 binding reports fire1.
            if (Input.GetKeyDown(fire1))
            {
                Command fire1A = new Command();
                fire1A.value = 1;
                fire1A.type = "fire1";
                commands.Add(fire1A);
            }

            // The skill1 binding reports skill1.
            if (Input.GetKeyDown(skill1))
            {
                Command skill1A = new Command();
                skill1A.value = 1;
                skill1A.type = "skill1";
                commands.Add(skill1A);
            }
            // The skill2 binding reports skill2.
            if (Input.GetKeyDown(skill2))
            {
                Command skill2A = new Command();
                skill2A.value = 1;
                skill2A.type = "skill2";
                commands.Add(skill2A);
            }
            // The interact binding reports interact.
            if (Input.GetKeyDown(interact))
            {
                Command interactA = new Command();
                interactA.value = 1;
                interactA.type = "interact";
                commands.Add(interactA);
            }


        }
        // A device number other than 0, 1 or 2 reaches this line with an empty list.
        return commands;
    }

}
