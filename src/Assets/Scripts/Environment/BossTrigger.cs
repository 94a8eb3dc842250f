/*
 * Toggles whether the player has reached the boss each time the player enters this volume while a
 * different area is active. The boss's unit frame is shown or hidden to match, and the trigger's
 * ID is stored the first time the flag turns on.
 */
using UnityEngine;

public class BossTrigger : AreaTrigger {
    private BossWood boss;
    private int bossAreaID;

    protected override void Start() {
        base.Start();

        boss = FindObjectOfType<BossWood>();
        // -1 means no boss area has been recorded yet; only a negative value lets an entry store
        // this trigger's ID.
        bossAreaID = -1;
    }

    protected override void OnTriggerEnter (Collider other)
    {
        if (other.transform != null) {
			// Unlike the base class, this override neither sets activeAreaID nor calls Interact.
			// So every qualifying entry just flips playerReach: enter once and it turns on, enter
			// again and it turns off.
			if (other.transform.CompareTag ("Player") && ID != gameManager.activeAreaID && boss != null) {
				if (boss.playerReach) {
                    boss.playerReach = false;
                    if (boss.newUnitFrame != null){
                        boss.newUnitFrame.SetActive(false);
                    }
                } else {
                    boss.playerReach = true;
                    if (boss.newUnitFrame != null){
                        boss.newUnitFrame.SetActive(true);
                    }
                    if (bossAreaID < 0) {
                        bossAreaID = ID;
                    }
                }
            }
		}
    }
}
