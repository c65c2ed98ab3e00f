/*
 * Keeps one card as a state machine. Init takes the start state from the optional search record,
 * then joinState rebuilds the display for the current state. joinState shows the stateObj entry
 * for that state, wires its buttons, and listens for bar toggles only while selecting and for the
 * end time only while searching. Button handlers and endTimeCallBack advance the card through
 * changeState. The two chosen bar entries live in toggleInfo and are mirrored into Saver's cache
 * keyed by info.id, so a rebuild can restore them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using UnityEngine.ResourceManagement.AsyncOperations;


//选秀界面对象类
public class astrologyObj : MonoBehaviour {
	[SerializeField]
    private RectTransform sizeTran;
	[SerializeField]
	private GameObject obj1; //职能1按钮上部图片
	[SerializeField]
	private GameObject obj2; //职能2按钮上部图片
	[SerializeField]
	private Text text1; //职能1按钮上部文字
	[SerializeField]
	private Text text2;//职能2按钮上部文字

	//状态对应的对象
	[SerializeField]
	private List<stateTran> stateObj;

	//状态
	private astrologyState state;
	//相关的信息
	private astrologyInfo info;
	//搜索数据
	private searchArg search;
	//记录的选择的bar
	private astrologyFuncInfo[] toggleInfo;


	//初始化
	public void Init(astrologyCellDataArg arg){
		// Only the width follows the cell data; the height from the prefab is kept.
		var tran =  GetComponent<RectTransform>();
		tran.sizeDelta = new Vector2(arg.sizeW,tran.sizeDelta.y);

		//搜索判断
		if(arg.arg != null){
			search = arg.arg ;
			// The stored state number is cast straight to astrologyState, so its values must match
			// that enum.
			state = (astrologyState)search.state;
		}else{
			search = null;
			state = astrologyState.unlock;
		}

		info = arg.info;
		// info must be set before joinState, which reads info.id and the unlock data.
		joinState();
	}


    //选项按钮回调
    private void toggleCallBack(AstrologyToggle getArg)
    {
        // Every subscribed card receives each toggle event and acts only on events carrying its
        // own info.id.
        if (getArg.astrologyObjIndex != info.id) {
			
			return;
		}
		//进行设置
		Text theText = null;

		GameObject obj = null;
		// barIndex 0 drives the first image and text, and any other value drives the second;
		// toggleInfo has slots 0 and 1 only.
		if (getArg.barIndex == 0) {
			obj = obj1;
			theText = text1;
		} else {
			obj = obj2;
			theText = text2;
		}
		// Choosing the entry a slot already holds clears that slot, and the cache follows either
		// way. Example: slot 0 holds A; a toggle with A empties it and hides obj1, while a toggle
		// with B stores B and shows B's funcName.
		if (toggleInfo[getArg.barIndex] == getArg.info) {
			toggleInfo[getArg.barIndex] = null;
			obj.SetActive(false);
			Saver.cacheFuncId (info.id, getArg.barIndex, null);
		} else {
			toggleInfo[getArg.barIndex] = getArg.info;
			obj.SetActive (true);
			theText.text = getArg.info.funcName;
			Saver.cacheFuncId (info.id, getArg.barIndex, getArg.info);
		}
	}

	//根据信息来设定显示效果
	private async void joinState(){
		//是否进行回调
		if(state ==  astrologyState.select){
			EventController<GameEventEnum>.instance.AddEvent<AstrologyToggle>(GameEventEnum.AstrologyToggle,toggleCallBack);
		}else{
			EventController<GameEventEnum>.instance.RemoveEvent<AstrologyToggle>(GameEventEnum.AstrologyToggle,toggleCallBack);
		}
		//搜寻到时结束
		EventController<GameEventEnum>.instance.RemoveEvent<searchArg>(GameEventEnum.AstrologyEndTime,endTimeCallBack);
		if(state == astrologyState.search){
			EventController<GameEventEnum>.instance.AddEvent<searchArg>(GameEventEnum.AstrologyEndTime,endTimeCallBack);
		}
		//进行预先状态设定
		obj1.SetActive(false);
		obj2.SetActive(false);

		// In states whose numeric value is above 2, bar picks are restored from the cache;
		// toggleInfo is created first if missing, because toggleCallBack writes into it.
		if((int)state > 2){
			//是否进行初始化
			if(toggleInfo ==null){
				clearSelectStateObj();
			}

			//是否使用储存数据 确定选择的东西
			if(Saver.cacheFuncIdArr.ContainsKey(info.id)){
				if(Saver.cacheFuncIdArr[info.id][0] != null){
					//调用回掉
					AstrologyToggle toggleTran;
					toggleTran.astrologyObjIndex = info.id;
					toggleTran.barIndex = 0;
					toggleTran.info = Saver.cacheFuncIdArr[info.id][0];

					// Emptying the slot makes toggleCallBack take its store branch rather than the
					// deselect branch. Example: the cache holds [A, null]; slot 0 is emptied, the
					// callback stores A, shows obj1 with A's name and writes A back, and bar 1 is
					// skipped.
					toggleInfo[toggleTran.barIndex] = null;
					toggleCallBack(toggleTran);
				}

				if(Saver.cacheFuncIdArr[info.id][1] != null){
					//调用回掉
					AstrologyToggle toggleTran;
					toggleTran.astrologyObjIndex = info.id;
					toggleTran.barIndex = 1;
					toggleTran.info = Saver.cacheFuncIdArr[info.id][1];

					toggleInfo[toggleTran.barIndex] = null;
					toggleCallBack(toggleTran);
				}
			}




		}

		//获取特定状态配置
		stateTran sState = new stateTran();
        // Only entries whose state matches are active; sState keeps the last match, or stays a new
        // stateTran if none matches.
        foreach (stateTran item in stateObj)
        {
            if(this.state != item.state){
                item.tran.gameObject.SetActive(false);
            }else{
                item.tran.gameObject.SetActive(true);
                sState = item;
            }
        }
		switch (this.state){
		case astrologyState.unlock:
            if (info.icon != "")
            {
                sState.btnImg[0].gameObject.SetActive(true);
                // The rest of the method resumes after the sprite load, so the text and button
                // set-up wait for the icon.
                AsyncOperationHandle<Sprite> sp = await UI.UIHelper.loadT<Sprite>(info.icon); ;
                sState.btnImg[0].sprite = sp.Result;
                UI.UIHelper.ReleaseInstance(sp);

            }
            else {
                sState.btnImg[0].gameObject.SetActive(false);
            }
            sState.btnText[0].text = GameTools.replaceDialog(info.dialog,"#",info.m_unLock[0].count.ToString());
			//灰显处理
			reduceResultArg theReduce =	Saver.reduce(info.m_unLock,false);
			sState.btn[0].onClick.RemoveAllListeners();
			// An affordable unlock gets the default material and a click that spends the cost and
			// stores the record from lockSearchData; otherwise the grey material is set and no
			// listener is added.
			if(theReduce.isEnough){
				sState.btn[0].GetComponent<Image>().material = null;
				sState.btn[0].onClick.AddListener(()=>{
					Saver.reduce(info.m_unLock,true);
					search = Saver.lockSearchData(info.id,this);
				});
			}else{
				sState.btn[0].GetComponent<Image>().material = Game.Instance.grepMat;

			}
			break;
		case astrologyState.free:
			//将储存记录注销
			if(Saver.cacheFuncIdArr.ContainsKey(info.id)){
				Saver.cacheFuncIdArr.Remove(info.id);
			}
			sState.btn[0].onClick.RemoveAllListeners();
			sState.btn[0].onClick.AddListener(()=>{
				changeState(astrologyState.select);
			});
			break;
		case astrologyState.select:
			initBar(sState);
			sState.btn[0].onClick.RemoveAllListeners();
			sState.btn[0].onClick.AddListener(()=>{
				initBar(sState,true);
			});

			sState.btn[1].onClick.RemoveAllListeners();
			sState.btn[1].onClick.AddListener(()=>{
				Saver.saveFuncId(info.id);
				// changeState runs before saveSearchState, so the search display is built before
				// the state is saved.
				changeState(astrologyState.search);
				Saver.saveSearchState(info.id,astrologyState.search);
			});
			break;
		case astrologyState.search:
			Saver.showSearchTime(search,sState.btnImg[0],sState.btnText[0]);

			break;
		case astrologyState.searchEnd:
			Saver.saveSearchState(info.id,astrologyState.searchEnd);
			sState.btn[0].onClick.RemoveAllListeners();
			sState.btn[0].onClick.AddListener(()=>{
				searchSendHeroDes sendArg;
				sendArg.search = search;
				sendArg.hero =  Saver.selectHero(info.id);

				// The search record and the hero from Saver.selectHero travel together in one
				// event.
				EventController<GameEventEnum>.instance.OnEvent(GameEventEnum.AstrologyShowAnimal,sendArg);

			});
			break;
		};
	}

	//初始化binBar状态
	public void initBar(stateTran theTran,bool reInit = false){
		clearSelectStateObj();
		// GetComponentsInChildren skips inactive objects by default; joinState has already
		// activated this state's transform, so its bars are found.
		foreach( astrologySelectBar bar in theTran.tran.GetComponentsInChildren<astrologySelectBar>()){
			if(bar != null){
				if(!reInit){
					bar.initData(info.id);	
				}else{
					// Reloading drops this id's cached picks before each bar re-initialises.
					Saver.cacheFuncIdArr.Remove(info.id);
					bar.reInitData(info.id);
				}
			}
		}
	}

	//销毁时注销回调
	private void OnDestroy(){
		EventController<GameEventEnum>.instance.RemoveEvent<AstrologyToggle>(GameEventEnum.AstrologyToggle,toggleCallBack);
		EventController<GameEventEnum>.instance.RemoveEvent<searchArg>(GameEventEnum.AstrologyEndTime,endTimeCallBack);
	}

	//搜寻倒计时结束回调
	private void endTimeCallBack(searchArg arg){
		if(arg.index == info.id){
			changeState(astrologyState.searchEnd);
		}
	}

	//改变状态
	public void changeState(astrologyState state){
		this.state = state;
		joinState();
	}

	//初始化选择信息存储
	private void clearSelectStateObj(){
		// A new two-slot array, indexed by barIndex, discards any earlier picks.
		toggleInfo = new astrologyFuncInfo[2];
		toggleInfo[0] = null;
		toggleInfo[1] = null;
	}



}
