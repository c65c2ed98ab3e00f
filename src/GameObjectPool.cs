/*
 * Spawns waves of lane soldiers for both camps and keeps six lists of live soldiers, one per camp
 * and lane, that other code queries for targets. Before instantiating a new prefab, it reuses an
 * inactive soldier parked under a pool child node. GetWithPools is a coroutine that places each
 * soldier under its camp's live parent, sets its lane from the loop index, runs Init and registers
 * it through ChangeBlueSoldiers or ChangeRedSoldiers. When the "GameOverAi" message arrives, every
 * live soldier goes back into its pool and the lane lists are cleared. The three query methods
 * pick one lane list by camp and lane and return its first soldier marked isOutTower. Awake must
 * run first, since it creates the lists and finds the four child transforms by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ks;
using GameFrameWork;

public class GameObjectPool : BaseMonoInstance<GameObjectPool>
{
	private List<AllAttribute> B_UpPawnLine;//蓝方上路当前战场存在的小兵
	private List<AllAttribute> B_DownPawnLine;//蓝方下路当前战场存在的小兵
	private List<AllAttribute> B_MiddlePawnLine;//蓝方中路当前战场存在的小兵

	private List<AllAttribute> R_UpPawnLine;//红方上路当前战场存在的小兵
	private List<AllAttribute> R_DownPawnLine;//红方下路当前战场存在的小兵
	private List<AllAttribute> R_MiddlePawnLine;//红方中路当前战场存在的小兵

	/// <summary>
	/// Live soldiers sit under BlueParent or RedParent. Idle ones are parked under PlayerObjectPool
	/// or EnemyObjectPool and are taken from child index 0 when reused.
	/// </summary>
	private Transform RedParent;
	private Transform BlueParent;
	private Transform PlayerObjectPool;
	private Transform EnemyObjectPool;
	/// <summary>
	/// Prefabs that are instantiated only when the matching pool node has no children.
	/// </summary>
	public AllAttribute transformBlue;
	public AllAttribute transformRed;
	/// <summary>
	/// Scratch reference overwritten for each soldier GetWithPools places. It carries nothing
	/// between iterations.
	/// </summary>
	private AllAttribute soldiersItem;

	protected override void Awake()
	{
		base.Awake();
		B_UpPawnLine = new List<AllAttribute>();
		B_DownPawnLine = new List<AllAttribute>();
		B_MiddlePawnLine = new List<AllAttribute>();
		R_UpPawnLine = new List<AllAttribute>();
		R_DownPawnLine = new List<AllAttribute>();
		R_MiddlePawnLine = new List<AllAttribute>();

		// Looked up by child name. Every reparenting in this class goes through these four
		// transforms.
		BlueParent = GameFrameWork.UnityHelper.GetTheChildNodeComponetScripts<Transform>(this.gameObject, "PlayerSoldiers");
		RedParent = GameFrameWork.UnityHelper.GetTheChildNodeComponetScripts<Transform>(this.gameObject, "EnemySoldiers");
		PlayerObjectPool = GameFrameWork.UnityHelper.GetTheChildNodeComponetScripts<Transform>(this.gameObject, "PlayerObjectPool");
		EnemyObjectPool = GameFrameWork.UnityHelper.GetTheChildNodeComponetScripts<Transform>(this.gameObject, "EnemyObjectPool");

		// On game over: stop coroutines on this component, return every live soldier to its pool,
		// call SlowDown on pooled soldiers if speed-up is on, and empty the lane lists.
		Messenger.AddListener("GameOverAi", () =>
		{
			StopAllCoroutines();
			// The count is read once and GetChild(0) is used because each SetParent removes that
			// child from BlueParent and shifts the rest down; indexing by i would skip every other
			// child.
			var BlueParentcount = BlueParent.childCount;
			for (int i = 0; i < BlueParentcount; i++)
			{
				BlueParent.GetChild(0).SetParent(PlayerObjectPool);
			}
			var RedParentcount = RedParent.childCount;
			for (int i = 0; i < RedParentcount; i++)
			{
				RedParent.GetChild(0).SetParent(EnemyObjectPool);
			}
			// Applied to everything now in the pools, including soldiers pooled before this game
			// over.
			if ((BaseInstance<ActionPlan>.Instance).ToSpeedUp)
			{
				for (int i = 0; i < PlayerObjectPool.childCount; i++)
				{
					PlayerObjectPool.GetChild(i).GetComponent<AllAttribute>().SlowDown();
				}
				for (int i = 0; i < EnemyObjectPool.childCount; i++)
				{
					EnemyObjectPool.GetChild(i).GetComponent<AllAttribute>().SlowDown();
				}
			}
			// Cleared so target queries after game over find no soldiers.
			B_UpPawnLine.Clear();
			B_DownPawnLine.Clear();
			B_MiddlePawnLine.Clear();
			R_UpPawnLine.Clear();
			R_DownPawnLine.Clear();
			R_MiddlePawnLine.Clear();

		});
	}

	/// <summary>
	/// Parks a transform in its camp's pool so a later GetWithPools call reuses it instead of
	/// instantiating.
	/// </summary>
	public void setParent(Transform transform, bool IsBlue)
	{
		if (IsBlue)
		{
			transform.SetParent(PlayerObjectPool);
		}
		else
		{
			transform.SetParent(EnemyObjectPool);
		}
	}

	/// <summary>
	/// Coroutine that spawns one wave: three blue and three red soldiers, one per lane, with each
	/// blue placed just before its red and a pause after each pair. StopAllCoroutines in the
	/// game-over listener stops it only if it was started on this component.
	/// </summary>
	public IEnumerator GetWithPools()
	{
		// Defers the first spawn until the coroutine is resumed, rather than placing soldiers in
		// the call that starts it.
		yield return new WaitForSeconds(0);
		// The outer loop runs once, so i is always 0 and the names come out as B_0_0, B_0_1, B_0_2
		// and the matching R_ names.
		for (int i = 0; i < 1; i++)
		{
			// j chooses the lane through Getprofessional_: 0 gives OnTheRoad, 1 gives UnderTheRoad
			// and 2 gives TheMiddle.
			for (int j = 0; j < 3; j++)
			{
				// Reuse the first pooled soldier when one exists. SetParent moves it into the live
				// parent, so it is not picked again.
				if (PlayerObjectPool.childCount > 0)
				{
					soldiersItem = PlayerObjectPool.GetChild(0).GetComponent<AllAttribute>();
					soldiersItem.transform.SetParent(BlueParent);
					soldiersItem.transform.name = "B_" + i + "_" + j;
					// The lane is set before registering, because ChangeBlueSoldiers files the
					// soldier by professional_.
					soldiersItem.professional_ = Getprofessional_(j);
					(soldiersItem as Soldiers_Mag).Init();
					ChangeBlueSoldiers(soldiersItem);
				}
				else
				{
					// Pool empty: create a new soldier under BlueParent. A newly created soldier
					// gets ToSpeedUp when the speed-up flag is set.
					soldiersItem = Instantiate(transformBlue, BlueParent);
					soldiersItem.transform.name = "B_" + i + "_" + j;
					soldiersItem.professional_ = Getprofessional_(j);
					(soldiersItem as Soldiers_Mag).Init();
					ChangeBlueSoldiers(soldiersItem);
					if ((BaseInstance<ActionPlan>.Instance).ToSpeedUp)
					{
						soldiersItem.ToSpeedUp();
					}
				}
				if (EnemyObjectPool.childCount > 0)
				{
					soldiersItem = EnemyObjectPool.GetChild(0).GetComponent<AllAttribute>();
					soldiersItem.transform.SetParent(RedParent);
					soldiersItem.transform.name = "R_" + i + "_" + j;
					soldiersItem.professional_ = Getprofessional_(j);
					(soldiersItem as Soldiers_Mag).Init();
					ChangeRedSoldiers(soldiersItem);
				}
				else
				{
					soldiersItem = Instantiate(transformRed, RedParent);
					soldiersItem.transform.name = "R_" + i + "_" + j;
					soldiersItem.professional_ = Getprofessional_(j);
					(soldiersItem as Soldiers_Mag).Init();
					ChangeRedSoldiers(soldiersItem);
					if ((BaseInstance<ActionPlan>.Instance).ToSpeedUp)
					{
						soldiersItem.ToSpeedUp();
					}
				}
				// Pause after each pair: 0.5 s normally and 0.05 s under speed-up, so the three
				// pairs of a wave span about 1.5 s or 0.15 s.
				if (!(BaseInstance<ActionPlan>.Instance).ToSpeedUp)
				{
					//每隔x秒生成一兵
				   yield return new WaitForSeconds(0.5f);
				}
				else
				{
					yield return new WaitForSeconds(0.05f);
				}
			}
		}
	}
	/// <summary>
	/// Maps a loop index to a lane. Any index other than 0 or 1 gives TheMiddle.
	/// </summary>
	Professional Getprofessional_(int index)
	{
		if (index == 0)
		{
			return Professional.OnTheRoad;
		}
		if (index == 1)
		{
			return Professional.UnderTheRoad;
		}
		return Professional.TheMiddle;
	}


	/// <summary>
	/// 改变蓝方小兵列表
	/// </summary>
	/// <param name="soliderCharacter">蓝方小兵</param>
	/// <param name="isAdd">是否添加</param>
	public void ChangeBlueSoldiers(AllAttribute soliderCharacter, bool isAdd = true)
	{
		// Files the soldier in the list for its lane. professional_ values other than the three
		// lanes change nothing. Adding does not check for duplicates, and removing a soldier that
		// is absent leaves the list unchanged.
		if (soliderCharacter.professional_ == Professional.OnTheRoad)
		{
			if (isAdd)
			{
				B_UpPawnLine.Add(soliderCharacter);

			}
			else
			{
				B_UpPawnLine.Remove(soliderCharacter);
			}
		}
		else if (soliderCharacter.professional_ == Professional.UnderTheRoad)
		{
			if (isAdd)
			{
				B_DownPawnLine.Add(soliderCharacter);
			}
			else
			{
				B_DownPawnLine.Remove(soliderCharacter);
			}
		}
		else if (soliderCharacter.professional_ == Professional.TheMiddle)
		{
			if (isAdd)
			{
				B_MiddlePawnLine.Add(soliderCharacter);

			}
			else
			{
				B_MiddlePawnLine.Remove(soliderCharacter);
			}
		}
	}

	/// <summary>
	/// 改变红方小兵列表
	/// </summary>
	/// <param name="soliderCharacter">红方小兵</param>
	/// <param name="isAdd">是否添加</param>
	public void ChangeRedSoldiers(AllAttribute soliderCharacter, bool isAdd = true)
	{
		// Same rules as ChangeBlueSoldiers, applied to the red lists.
		if (soliderCharacter.professional_ == Professional.OnTheRoad)
		{
			if (isAdd)
			{
				R_UpPawnLine.Add(soliderCharacter);

			}
			else
			{
				R_UpPawnLine.Remove(soliderCharacter);
			}
		}
		else if (soliderCharacter.professional_ == Professional.UnderTheRoad)
		{
			if (isAdd)
			{
				R_DownPawnLine.Add(soliderCharacter);
			}
			else
			{
				R_DownPawnLine.Remove(soliderCharacter);
			}
		}
		else if (soliderCharacter.professional_ == Professional.TheMiddle)
		{
			if (isAdd)
			{
				R_MiddlePawnLine.Add(soliderCharacter);

			}
			else
			{
				R_MiddlePawnLine.Remove(soliderCharacter);
			}
		}
	}

	/// <summary>
	/// 当前战场是否存在该阵营的小兵
	/// </summary>
	/// <param name="campThis"></param>
	/// <param name="professional"></param>
	/// <returns>优先攻击的目标</returns>
	public bool IsHavePawnLine(camp campThis, Professional professional, out AllAttribute AttackTarget)
	{
		bool IsHave = false;
		AttackTarget = null;
		// Searches the lists of campThis itself. A professional outside the three lanes leaves
		// this empty list in place, so the result is false with a null target.
		List<AllAttribute> tempAllAttributes = new List<AllAttribute>();
		if (campThis == camp.blueCamp)
		{
			switch (professional)
			{
				case Professional.OnTheRoad:
					tempAllAttributes = B_UpPawnLine;
					break;
				case Professional.UnderTheRoad:
					tempAllAttributes = B_DownPawnLine;
					break;
				case Professional.TheMiddle:
					tempAllAttributes = B_MiddlePawnLine;
					break;
			}
		}
		else
		{
			switch (professional)
			{
				case Professional.OnTheRoad:
					tempAllAttributes = R_UpPawnLine;
					break;
				case Professional.UnderTheRoad:
					tempAllAttributes = R_DownPawnLine;
					break;
				case Professional.TheMiddle:
					tempAllAttributes = R_MiddlePawnLine;
					break;
			}
		}


		// Returns the first soldier in list order that is out of its tower. For example, the list
		// [A not out, B out, C out] yields B and true.
		foreach (AllAttribute item in tempAllAttributes)
		{
			if (item.outOfTheTowerAtTheFront == OutOfTheTowerAtTheFront.isOutTower)
			{
				AttackTarget = item;
				IsHave = true;
				break;
			}
		}
		return IsHave;
	}

	/// <summary>
	/// 是否对方存在小兵
	/// </summary>
	/// <param name="allAttribute"></param>
	/// <param name="AttackTarget"></param>
	/// <returns></returns>
	public bool IsHavePawnLineEnemy(AllAttribute allAttribute, out AllAttribute AttackTarget)
	{
		bool IsHave = false;
		AttackTarget = null;
		List<AllAttribute> tempAllAttributes = new List<AllAttribute>();
		// Searches the camp opposite to allAttribute, by allAttribute's own lane: any non-blue
		// camp searches the blue lists and blue searches the red lists.
		if (allAttribute.thisCamp != camp.blueCamp)
		{
			switch (allAttribute.professional_)
			{
				case Professional.OnTheRoad:
					tempAllAttributes = B_UpPawnLine;
					break;
				case Professional.UnderTheRoad:
					tempAllAttributes = B_DownPawnLine;
					break;
				case Professional.TheMiddle:
					tempAllAttributes = B_MiddlePawnLine;
					break;
			}
		}
		else
		{
			switch (allAttribute.professional_)
			{
				case Professional.OnTheRoad:
					tempAllAttributes = R_UpPawnLine;
					break;
				case Professional.UnderTheRoad:
					tempAllAttributes = R_DownPawnLine;
					break;
				case Professional.TheMiddle:
					tempAllAttributes = R_MiddlePawnLine;
					break;
			}
		}


		foreach (AllAttribute item in tempAllAttributes)
		{
			if (item.outOfTheTowerAtTheFront == OutOfTheTowerAtTheFront.isOutTower)
			{
				AttackTarget = item;
				IsHave = true;
				break;
			}
		}
		return IsHave;
	}

	/// <summary>
	/// 指定的对方当前战场是否存在该专属的小兵
	/// </summary>
	/// <param name="campThis"></param>
	/// <param name="professional"></param>
	/// <returns>优先攻击的目标</returns>
	public bool TheSpecifiedIsHavePawnLine(camp campThis, Professional professional, out AllAttribute AttackTarget)
	{
		bool IsHave = false;
		AttackTarget = null;
		List<AllAttribute> tempAllAttributes = new List<AllAttribute>();
		// Unlike IsHavePawnLine, campThis names the searcher: red searches the blue lists and any
		// other camp searches the red lists.
		if (campThis == camp.redCamp)
		{
			switch (professional)
			{
				case Professional.OnTheRoad:
					tempAllAttributes = B_UpPawnLine;
					break;
				case Professional.UnderTheRoad:
					tempAllAttributes = B_DownPawnLine;
					break;
				case Professional.TheMiddle:
					tempAllAttributes = B_MiddlePawnLine;
					break;
			}
		}
		else
		{
			switch (professional)
			{
				case Professional.OnTheRoad:
					tempAllAttributes = R_UpPawnLine;
					break;
				case Professional.UnderTheRoad:
					tempAllAttributes = R_DownPawnLine;
					break;
				case Professional.TheMiddle:
					tempAllAttributes = R_MiddlePawnLine;
					break;
			}
		}


		foreach (AllAttribute item in tempAllAttributes)
		{
			if (item.outOfTheTowerAtTheFront == OutOfTheTowerAtTheFront.isOutTower)
			{
				AttackTarget = item;
				IsHave = true;
				break;
			}
		}
		return IsHave;
	}
}
