/*
 * Holds row types whose write-only string properties parse encoded cells into arrays or
 * dictionaries when assigned. Multi-value cells are split on '_' by Tools.transArr, and the
 * numbered attribute setters fill one shared dictionary keyed 1 to 5.
 */
using UnityEngine;
using System.Collections.Generic;

//英雄信息类
public class heroInfo{
	//唯一ID
	public int id{get;set;}
	//品阶
	public int quality{get;set;}
	//名字
	public string heroName{get;set;}
	//图片(头像)
	public string pic{get;set;}
	//风格
	public int style{get;set;}
	//队员位置
	public int pos{get;set;}
	//身体图片
	public string bodyPic{get;set;}
	//英雄UI身体图片
	public string uiheroPic{get;set;}
	//基础属性(共5组)
	public Dictionary<int,int[]> m_attribute;
	public string attribute1{
		set{
			if(m_attribute==null){
				m_attribute = new Dictionary<int,int[]>();
			}
			// Only attribute1 creates m_attribute, so it must be assigned before attribute2 to
			// attribute5. Each key goes in through Add, so assigning the same setter twice on one
			// instance throws.
			m_attribute.Add(1,Tools.transArr(value,'_'));
		}
	}
	public string attribute2{
		set{
			// Relies on attribute1 having created the dictionary already.
			m_attribute.Add(2,Tools.transArr(value,'_'));
		}
	}
	public string attribute3{
		set{
			m_attribute.Add(3,Tools.transArr(value,'_'));
		}
	}
	public string attribute4{
		set{
			m_attribute.Add(4,Tools.transArr(value,'_'));
		}
	}
	public string attribute5{
		set{
			m_attribute.Add(5,Tools.transArr(value,'_'));
		}
	}
	//基础属性对应上升的时间
	public Dictionary<int,int> m_attributeUpTime;
	public int attribute1UpTime{
		set{
			if(m_attributeUpTime==null){
				m_attributeUpTime = new Dictionary<int,int>();
			}
			// The same order applies here: attribute1UpTime creates the dictionary, and the other
			// four add keys 2 to 5.
			m_attributeUpTime.Add(1,value);
		}
	}
	public int attribute2UpTime{
		set{
			m_attributeUpTime.Add(2,value);
		}
	}
	public int attribute3UpTime{
		set{
			m_attributeUpTime.Add(3,value);
		}
	}
	public int attribute4UpTime{
		set{
			m_attributeUpTime.Add(4,value);
		}
	}
	public int attribute5UpTime{
		set{
			m_attributeUpTime.Add(5,value);
		}
	}
	//羁绊
	public int[] m_fetters;     
	public string fetters {
		set {
			// An empty cell yields an empty array rather than being handed to transArr.
			if (value != "") {
				m_fetters = Tools.transArr (value, '_');
			} else {
				m_fetters = new int[0];
			}
		}
	}
	//进食(增加完善度)
	public int[] m_devour;
	public string devour{
		set{
			m_devour = Tools.transArr(value,'_');
		}
	}
	//面谈(增加好感度)
	public int[] m_interview;
	public string interview{
		set{
			m_interview = Tools.transArr(value,'_');
		}
	}
	//契约
	public int[] m_beGood;
	public string beGood{
		set{
			m_beGood = Tools.transArr(value,'_');
		}
	}
}

//名字信息类
public class heroNameInfo{
	//唯一ID
	public int id{get;set;}
	//姓
	public string firstName{get;set;}
	//名
	public string lastName{get;set;}
}

//战术位置信息类
public class heroPosInfo{
	//唯一ID
	public int id{get;set;}
    //完整名
	public string fullName{get;set;}
	//简称
	public string simpleName{get;set;}
}

//材料信息类
public class materialInfo{
	//唯一ID
	public int id{get;set;}
	//种类ID
	public string kindId{get;set;}
	//图片
	public string pic{get;set;}
	//材料名
	public string matName{get;set;}
	//材料描述
	public string des{get;set;}
	//初始数量
	public int initNum{get;set;}
	
}

//怪物信息类
public class monsterInfo{
	//唯一ID
	public int id{get;set;}
	//战斗对象
	public string linkName{get;set;}
	//怪物图片
	public string pic{get;set;}
	//出战道路(int)
	public int road{get;set;}
	//能克制的英雄风格
	public int[] m_restrain;
	public string restrain{
		set{
			m_restrain = Tools.transArr(value,'_');
		}
	}
}

//其他页面信息类
public class otherInfo{
	//唯一ID
	public int id{get;set;}
	//关联功能组(int型数组)
	public string linkStr{get;set;}
	//关联功能字符串
	public string linkString{get;set;}
}

//购买增加场上资源的数量(参数说明类)
public class mainBtnBuyDesArg{
    //当前已经购买的参数
    public int lv;
    //减少的时间
    public int reduceLv;
    //购买所获得的收益
    public float awardModulus;
}

//游戏页面底部按钮上的购买按钮的参数类
public class mainBtnBuyAddArg{
	//刷新时间
	public int time;
	//刷新收益
	public float awardModulus;
}
