using UnityEngine;


namespace Table{	
	/// <summary>
	/// One skill row; _Id must equal a SKILL_ID value for a class to be built.
	/// </summary>
	public sealed class SkillData
	{
		public enum SKILL_ID : int
		{
			INVINCIBLE = 0,
		}
		/// <summary>
		/// Identifier.
		/// </summary>
		public int _Id { get; set; }

		/// <summary>
		/// 스킬 설명
		/// </summary>
		public int _DescStrTableID { get; set; }
		
		/// <summary>
		/// 스킬 이름
		/// </summary>
		public int _NameStrTableID { get; set; }

		/// <summary>
		/// 아틀라스에서 가져올 스킬 아이콘
		/// </summary>
		public int _AtlasTableID { get; set; }

		/// <summary>
		/// 스킬 지속시간, 캐릭터에 따라 가변되는 기본값
		/// </summary>
		public float _Duration { get; set; }

		/// <summary>
		/// 스킬 강화시 변경되는 지속시간
		/// </summary>
		public float _DurationPerEnchant { get; set; }
	}
}
