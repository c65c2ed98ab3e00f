/*
 * Player character component. Awake registers its five states and subscribes to the TowerByAttack
 * message. InitBehaviour, called with a coefficient, builds the display name, loads stats from
 * AiTableConfg, broadcasts a fresh HeroInformation and enters Spawn. When hit and still alive, it
 * redirects its attacker through ActionPlan. When a tower of its own camp and lane is attacked, it
 * walks there with a copy of the tower's target list.
 */
using ks.Core;
using GameFrameWork;
using DG.Tweening;
using Pathfinding;
using UnityEngine;

/// <summary>
/// 我放*控制角色通用属性
/// </summary>
public class Player_Mag : AllAttribute
{
	public Seeker seeker;
	private bool IsStart;

	public override void Awake()
	{
		// 设置运动和动画状态字典
		base.Awake();
		mTran = transform;
		seeker = GetComponent<Seeker>();
		Init();
		// Every instance subscribes; TowerByAttack filters by camp and lane.
		Messenger.AddListener<AllAttribute>("TowerByAttack", TowerByAttack);
	}
	private void Init()
	{
		// Each character gets its own state objects, because Player_Idle and Player_Walk keep
		// per-character fields.
		StatusDic[Status.Spawn] = new Player_Spawn();
		StatusDic[Status.Idle] = new Player_Idle();
		StatusDic[Status.Walk] = new Player_Walk();
		StatusDic[Status.Attack] = new Player_Attack();
		StatusDic[Status.Death] = new Player_Death();
	}
	/// <summary>
	/// 初始化
	/// </summary>
	public void InitBehaviour(LargeValue xishu)
	{
		heroInformation = new HeroInformation();
		// Reset to null first. Appending a string to null starts from empty, so re-initialising
		// does not extend an old name.
		PlayerName = null;
		if (thisCamp == camp.blueCamp)
		{
			PlayerName += "<color=#348be8>蓝方</color>";
		}
		else
		{
			PlayerName += "<color=#ec4f4f>红方</color>";
		}
		switch (professional_)
		{
			case Professional.OnTheRoad:
				PlayerName += "上路";
				break;
			case Professional.UnderTheRoad:
				PlayerName += "下路";
				break;
			case Professional.TheMiddle:
				PlayerName += "中路";
				break;
			case Professional.AWild:
				PlayerName += "打野";
				break;
			case Professional.Auxiliary:
				PlayerName += "辅助";
				break;
		}
		// Replaces the whole name, blue colour included, for a special UnderTheRoad character.
		if (professional_ == Professional.UnderTheRoad && ISSpaical)
		{
			PlayerName = "<color=#348be8>蓝方</color>辅助";
		}

		TheCoefficientOf = xishu;
		// Health and attack scale with the coefficient, while the other table values are used as
		// read. BloodNumAlready keeps the full health that Player_Spawn restores.
		BloodNum = BloodNumAlready = BaseInstance<AiTableConfg>.Instance.DataByIndex(3) * TheCoefficientOf;
		Economic = BaseInstance<AiTableConfg>.Instance.DataByIndex(4);
		speed = BaseInstance<AiTableConfg>.Instance.DataByIndex(5);
		AttackNum = BaseInstance<AiTableConfg>.Instance.DataByIndex(2) * TheCoefficientOf;
		LevelThis = BaseInstance<AiTableConfg>.Instance.DataByIndex(0);
		AttackInterval = BaseInstance<AiTableConfg>.Instance.DataByIndex(24);
		Debug.Log("蓝方攻击力" + AttackNum.Value);
		NextLevelNeedEconomic = BaseInstance<AiTableConfg>.Instance.nextNeed(LevelThis, 1);
		TheCurrentEconomic = 0;
		// Starts at 300, matching heroInformation.MoneyNum below.
		AllCurrentEconomic = 300;
		heroInformation.IsSpaila = ISSpaical;
		heroInformation.professional = professional_;
		heroInformation.MoneyNum = 300;
		heroInformation.LevelNum = 1;
		heroInformation.KillNum = 0;
		heroInformation.AuxiliaryNum = 0;
		heroInformation.PowerNum = 0;
		Messenger.Broadcast<HeroInformation>("HeroInformation", heroInformation);
		SetHeroIcon(professional_);
		SetStatus(Status.Spawn);
		transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);
	}

	public override void ByAttack(AllAttribute allAttribute, out Status statusType)
	{
		base.ByAttack(allAttribute, out statusType);

		if (BloodNum > 0)
		{
			// allAttribute is the attacker. With nothing in its PawnLineUnderTheTower, it walks
			// toward the target allAttributeClose picks, with IsRunning set so Player_Walk calls
			// BackHome on arrival. Otherwise IsVolumeIsTooLow decides.
			if (allAttribute.PawnLineUnderTheTower.Count == 0)
			{
				allAttribute.DisplacementOfTheTarget = BaseInstance<ActionPlan>.Instance.allAttributeClose(allAttribute);
				allAttribute.IsRunning = true;
				allAttribute.SetStatus(Status.Walk);

			}
			else
			{
				BaseInstance<ActionPlan>.Instance.IsVolumeIsTooLow(this, allAttribute);
			}
		}
	}

	/// <summary>
	/// 当前塔受到攻击
	/// </summary>
	/// <param name="allAttribute"></param>
	void TowerByAttack(AllAttribute allAttribute)
	{
		if (allAttribute.thisCamp == thisCamp)
		{
			if (allAttribute.professional_ == professional_)
			{
				DisplacementOfTheTarget = allAttribute;
				// A new list copies the tower's targets, so removals made while this character
				// attacks do not change the tower's list.
				allAttributes = new System.Collections.Generic.List<AllAttribute>(allAttribute.allAttributes);
				SetStatus(Status.Walk);
			}
		}
	}
}
