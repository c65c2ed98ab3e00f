/*
 * Lane soldier component. Awake registers the soldier states and fixes speed at 5. Init, which
 * GameObjectPool calls every time it places a soldier, reactivates the soldier, resets its route
 * stepping and table stats, and enters Spawn.
 */
using System;
using ks.Core;
using UnityEngine;
using Pathfinding;

public class Soldiers_Mag : AllAttribute
{
	public Seeker seeker;
	public int indexOfRoute;//当前改变目的地的节点
	public int AddIndxOfRoute;//每次改变目的地的值
	public Vector2 TargetPos;//路线
	public override void Awake()
	{
		base.Awake();
		mTran = transform;
		InitBehaviour();
		seeker = GetComponent<Seeker>();
		speed = 5f;
	}

	public void Init()
	{
		gameObject.SetActive(true);
		if (thisCamp == camp.blueCamp)
		{
			indexOfRoute = 1;
			AddIndxOfRoute = 1;
		}
		else
		{
			// Both camps start at route index 1; the step is +1 for blue and -1 for any other
			// camp.
			AddIndxOfRoute = -1;
			indexOfRoute = 1;
		}
		// Stats are reset on every Init, so a soldier reused from the pool comes back at full
		// BloodNum.
		BloodNumAlready = BloodNum = BaseInstance<AiTableConfg>.Instance.DataByIndex(18);
		AttackNum = BaseInstance<AiTableConfg>.Instance.DataByIndex(21);
		Economic = BaseInstance<AiTableConfg>.Instance.DataByIndex(19);
		AttackInterval = BaseInstance<AiTableConfg>.Instance.DataByIndex(25);
		SetStatus(Status.Spawn);
		xuetiao.SetActive(false);
	}

	public override void ByAttack(AllAttribute allAttribute, out Status statusType)
	{
		base.ByAttack(allAttribute, out statusType);
	}


	/// <summary>
	/// 初始化玩家行为状态字典
	/// </summary>
	void InitBehaviour()
	{
		heroInformation = new HeroInformation();
		StatusDic[Status.Spawn] = new Sildiers_Spawn();
		StatusDic[Status.Idle] = new Solider_Idle();
		StatusDic[Status.Walk] = new Solider_Walk();
		StatusDic[Status.Attack] = new Solider_Attack();
		StatusDic[Status.Death] = new Solider_Death();
	}


	public void OnDestroyThis()
	{
		GC.Collect();
	}
}
