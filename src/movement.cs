using UnityEngine;

//// 移动枚举
public enum MoveMent
{
	idle = 0,			// 闲置
	run = 1,			// 跑
	up = 2,				// 上
	down = 3,			// 下
	daozi = 4,			// 倒地对白
	shoulei = 5,		// 手雷
	die = 6,			// 死
	/// <summary>
	/// Scene states are the plain value plus 10; daozi has none.
	/// </summary>
	changidle = 10,		// 场景闲置
	changrun = 11,		// 场景跑
	changup = 12,		// 场景上
	changdown = 13,		// 场景下
	changshoulei = 15,	// 场景手雷
	changdie = 16,		// 场景死
	victory = 20,		// 场景 胜利
}
