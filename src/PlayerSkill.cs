/*
 * Builds a player skill from table data and applies it. CreateInstance picks the concrete skill by
 * casting the data's id to SKILL_ID. Only INVINCIBLE is handled, so null data or any other id
 * returns null.
 */
using UnityEngine;
using Table;

public abstract class PlayerSkill : MonoBehaviour {
	public int skillID;
	public abstract void UseSkill();
	
	public static PlayerSkill CreateInstance(Player player, SkillData skillData) {
		PlayerSkill skill = null;
		if (skillData == null) return skill;
		
		SkillData.SKILL_ID skillID = (SkillData.SKILL_ID)skillData._Id;
		
		switch(skillID) {
			case SkillData.SKILL_ID.INVINCIBLE: {
				skill = new PlayerSkill_Invincible(player, skillData);
			} break;
		}
		
		return skill;
	}
}

public class PlayerSkill_Invincible : PlayerSkill {
	
	private Player player;
	private SkillData skillData;
	
	private float originDuration;
	
	public PlayerSkill_Invincible(Player player, SkillData skillData) {
		this.skillID = (int)SkillData.SKILL_ID.INVINCIBLE;
		this.player = player;
		this.skillData = skillData;
	}
	
	public override void UseSkill(){
		if(player == null || skillData == null) return;
		
		// Keeps the player's current duration before the table value overwrites it and
		// invincibility starts.
		originDuration = player.invincibleDuration;
		player.invincibleDuration = skillData._Duration;
		player.DoInvincible();
	}
}
