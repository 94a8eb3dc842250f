/*
 * Plain data holder for a character's type, skin, Animator, running, skill and weapon flags.
 */
using UnityEngine;

public class CharacterAtributes
{
    public int type;
    public int skin;
    public Animator ani;

    public bool running;

    public bool isSkill1;
    public bool isSkill2;
    public bool isSkill3;

    public bool weaponState;
}
