/*
 * Empty MonoBehaviour: it holds no state and its methods do nothing.
 */
using UnityEngine;
//当前子弹数值显示器
[System.Serializable]public class BulletNumShow : MonoBehaviour {
	
	public BulletNumShow(){}
	public virtual void Main(){}
	
}
