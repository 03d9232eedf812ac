/*
 * Finds a grid path with A*. GetMostList opens the start cell. StartAlgorithm then repeatedly
 * moves the lowest-F open cell to the closed set and scores its eight neighbours. It stops when
 * the end cell is closed, the open set is empty, or 600 expansions have run. The open, closed and
 * blocked dictionaries all use the coordinate key built in CreateAstartData. The path is rebuilt
 * by following parentKey through the closed set. Search state lives in singleton fields and each
 * call resets it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AStarModel : Singleton<AStarModel>
{
	private Dictionary<int,AStartData> openList;
	private Dictionary<int,AStartData> closeList;
	private Dictionary<int,AStartData> stopList;

	private AStartData startData;
	private AStartData endData;
	private AStartData nowData;

	public int idx;

    public AStarModel() : base()
    {   
		openList = new Dictionary<int, AStartData>();
		closeList = new Dictionary<int, AStartData>();
		stopList = new Dictionary<int, AStartData>();
    }

	/// <summary>
	/// Truncates the position to ints and keys the cell as |x|*1000+|y|, negated when y is
	/// negative. For example, (3,5) gives 3005 and (3,-5) gives -3005. The lookup helpers below
	/// repeat this formula so keys match.
	/// </summary>
	private AStartData CreateAstartData(Vector2 startPos)
	{
		AStartData temp = new AStartData();
		temp.posx = (int)startPos.x;

		temp.posy = (int)startPos.y;
		temp.key = (int)Mathf.Abs(temp.posx) * 1000 + (int)Mathf.Abs(temp.posy);
		if(temp.posy < 0)
		{
			temp.key = -temp.key;
		}
		return temp;
	}

	public List<AStartData> GetMostList(Vector2 startPos, Vector2 endPos,Dictionary<int,AStartData> stopData)
	{
		openList.Clear();
		closeList.Clear();
		List<AStartData> temp = new List<AStartData>();
		// The caller's dictionary is used directly as the blocked set.
		stopList = stopData;

		startData = CreateAstartData(startPos);
		startData.NumF = 0;
		startData.NumG = 0;
		startData.NumH = 0;

		int key = startData.key;

		openList[key] = startData;

		endData = CreateAstartData(endPos);

		temp = StartAlgorithm(temp);
		return temp;
	}

	private List<AStartData> StartAlgorithm(List<AStartData> endList)
	{
		bool isGet = false;
		idx = 0;
        
		while(!isGet && openList.Count > 0 && idx < 600)
		{
			isGet = GetIsFind();
			if(isGet){
				break;
			}
			nowData = GetMinFByOpen();
			OpenToAddClose(nowData.key);
			AddRangeData(nowData);
			idx++;
		}

		/// 结果判定
		Vector2 nowPos = new Vector2(endData.posx,endData.posy);
		AStartData endData1 = GetDataByPos(nowPos);

		// If the end cell was never closed, the result holds only the start cell.
		if(endData1 == null)
		{
			endList.Add(startData);
			return endList;
		}
		// The path is listed from the end back to the start.
		endList.Add(endData1);
		while(nowPos.x != startData.posx || nowPos.y != startData.posy)
		{	
			endData1 = GetDataByKey(endData1.parentKey);
			nowPos = new Vector2(endData1.posx,endData1.posy);
			endList.Add(endData1);
		}
		return endList;
	}

	private AStartData GetDataByPos(Vector2 pos)
	{
		int key = (int)Mathf.Abs(pos.x) * 1000 + (int)Mathf.Abs(pos.y);
		if(pos.y < 0)
		{
			key = -key;
		}
		if(closeList.ContainsKey(key))
		{
			return closeList[key];
		}
		return null;
	}

	private AStartData GetDataByKey(int key)
	{
		if(closeList.ContainsKey(key))
		{
			return closeList[key];
		}
		return null;
	}

	private AStartData GetMinFByOpen()
	{
		AStartData getData = null;
		// Linear scan. On equal F the later entry wins, because only a strictly smaller current F
		// keeps the existing pick.
		foreach(int key in openList.Keys)
		{
			if(getData == null)
			{	
				getData = openList[key];
				continue;
			}
			if(getData.NumF < openList[key].NumF){
				continue;
			}
			getData = openList[key];
		}

		return getData;
	}

	private void RefreshOpenData(AStartData addData)
	{
		openList[addData.key] = addData;
	}

	private void OpenToAddClose(int key)
	{
		if(openList.ContainsKey(key)){
			AStartData addData = openList[key];
			AddCloseData(addData);
			openList.Remove(key);
		}
	}

	private void AddCloseData(AStartData addData){
		closeList[addData.key] = addData;
	}

	private void AddRangeData(AStartData parentData)
	{
		// moveX = i/3-1 and moveY = i%3-1 cover a 3x3 block. i=4 is the centre and is skipped,
		// leaving eight neighbours including diagonals.
		for(int i=0;i<9;i++)
		{
			int moveX = -1;
			int moveY = -1;
			moveX = moveX+ i/3;
			moveY = moveY+ i%3;
			if(moveX == 0 && moveY == 0){
				continue;
			}

			Vector2 nowPos = new Vector2(parentData.posx+moveX,parentData.posy+moveY);

			if(IsInClose(nowPos) || IsInStop(nowPos))
			{
				continue;
			}

			AStartData findData = IsInOpen(nowPos);
			if(findData == null)
			{
				AStartData getData = CreateAstartData(nowPos);
				getData = GetNumByParent(getData,parentData);
				openList[getData.key] = getData;
			}else{

				JudgeIsChangeParent(findData,parentData);
			}
		}
	}

	private AStartData GetNumByParent(AStartData getData, AStartData parentData)
	{
		// A Manhattan distance of 2 from the parent is a diagonal step costing 14; a distance of 1
		// is an orthogonal step costing 10. H is the Manhattan distance to the end times 10.
		// Example: parent (2,2) with G 20, cell (3,3), end (5,7) gives G 34, H 60, F 94.
		int disVal = (int)Mathf.Abs(parentData.posx-getData.posx) + (int)Mathf.Abs(parentData.posy-getData.posy);
		if(disVal == 2)
		{
			getData.NumG = parentData.NumG+14;
		}else if(disVal == 1)
		{
			if((int)Mathf.Abs(parentData.posx-getData.posx) == 1)
			{
				getData.NumG = parentData.NumG+10;
			}else{
				getData.NumG = parentData.NumG+10;
			}
		}

		getData.NumH = (int)Mathf.Abs(endData.posx- getData.posx)*10 + (int)Mathf.Abs(endData.posy-getData.posy)*10;
		getData.NumF = getData.NumG + getData.NumH;
		getData.parentKey = parentData.key;
		return getData;
	}

	private void JudgeIsChangeParent(AStartData getData, AStartData parentData)
	{
		// If reaching the cell through this parent gives a G no larger than its current G, ties
		// included, the cell is reparented and F is recomputed using its stored H.
		int disVal = (int)Mathf.Abs(parentData.posx-getData.posx) + (int)Mathf.Abs(parentData.posy-getData.posy);
		int changeNum = 0;
		if(disVal == 2)
		{
			changeNum = parentData.NumG+14;
		}else if(disVal == 1)
		{
			if((int)Mathf.Abs(parentData.posx-getData.posx) == 1)
			{
				changeNum = parentData.NumG+10;
			}else{
				changeNum = parentData.NumG+10;
			}
		}

		if(changeNum<=getData.NumG)
		{
			getData.NumG = changeNum;
			getData.NumF = getData.NumG + getData.NumH;
			getData.parentKey = parentData.key;
			RefreshOpenData(getData);
		}
	}

	private AStartData IsInOpen(Vector2 pos)
	{
		int key = (int)Mathf.Abs(pos.x) * 1000 + (int)Mathf.Abs(pos.y);
		if(pos.y < 0)
		{
			key = -key;
		}
		if(openList.ContainsKey(key))
		{
			return openList[key];
		}
		return null;
	}

	private bool IsInClose(Vector2 pos)
	{
		int key =  (int)Mathf.Abs(pos.x) * 1000 + (int)Mathf.Abs(pos.y);
		if(pos.y < 0)
		{
			key = -key;
		}
		if(closeList.ContainsKey(key))
		{
			return true;
		}
		return false;
	}

	private bool IsInStop(Vector2 pos)
	{
		// A negative x or y counts as blocked, which keeps the search in the non-negative
		// quadrant. The blocked lookup uses the unsigned key.
		int key =  (int)Mathf.Abs(pos.x) * 1000 + (int)Mathf.Abs(pos.y);
		if(pos.y < 0)
		{
			return true;
		}
		if(stopList.ContainsKey(key))
		{
			return true;
		}
		if(pos.x < 0)
		{
			return true;
		}
		return false;
	}

	private bool GetIsFind()
	{
		/// 判断futureData是否是 endData
		int key = (int)Mathf.Abs(endData.posx) * 1000 + (int)Mathf.Abs(endData.posy);
		if(endData.posy < 0)
		{
			key = -key;
		}
		if(closeList.ContainsKey(key))
		{
			return  true;
		}
		return  false;
	}

}

public class AStartData{
	public int key;
	public int dicNum;
	public int posx;
	public int posy;
	public int NumF;
	public int NumG;
	public int NumH;
	public int parentKey;

	public AStartData()
	{
		parentKey = 0;
	}
}
