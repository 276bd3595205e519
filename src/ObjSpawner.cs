/*
 * Keeps up to maxObjCount creatures around the player. Every 0.1 seconds, while the live count is
 * under the cap, it tries one spawn. It picks a point within 100 units of the player on X and Z
 * and a height between −10 and 3000 below the sampled terrain height. It also picks a random
 * prefab. The spawn goes ahead if the point is over 30 units from the player and that prefab's own
 * cap allows it. Spawned creatures lower totalObjCount when destroyed.
 */
using UnityEngine;
using System.Collections;

//==========================================================
[System.Serializable]
public class SpawnObjInfo // 실질적인 데이터는 클래스가 참조데이터..기 때문에 편리 
{
	public GameObject prefab;
	public int maxSpawnCount;
	public int currentSpawnCount;	
}

//==========================================================

public class ObjSpawner : MonoBehaviour 
{

	public SpawnObjInfo[] spawnObjInfos;

	public  Transform player;

	public Terrain terrain;

	public int totalObjCount;
	public int maxObjCount = 30;

	void Start () 
	{
		StartCoroutine( "IEnum_spawnFishes");
		
	}

	IEnumerator IEnum_spawnFishes()
	{
		while( true)
		{
			if( totalObjCount < maxObjCount)
			{
				// 모두가 해저가 아닌 오브젝트이므로 바닥지형을 감지해서 스폰위치 조정
				Vector3 randPos = player.transform.position + new Vector3( Random.Range( -100.0f, 100.0f), 0, Random.Range( -100.0f, 100.0f));

				float terrainBottonY = terrain.SampleHeight( randPos) - 3000;

				float spawnPosY = Random.Range( -10.0f, terrainBottonY);

				Vector3 spawnPos = new Vector3( randPos.x, spawnPosY, randPos.z);


				int randIndex = Random.Range( 0, spawnObjInfos.Length);




				// A point too close is dropped, and another is tried on the next tick.
				if( Vector3.Distance( player.position, spawnPos) > 30) // 거리가 30이상에서는 스폰..
				{
					var spawnObjInfo = spawnObjInfos[ randIndex];

					// A maxSpawnCount of 0 means the prefab has no limit. currentSpawnCount is
					// only increased here, so a non-zero limit caps how many are spawned in total.
					if( spawnObjInfo.maxSpawnCount == 0)
					{
						Instantiate( spawnObjInfo.prefab, spawnPos, Quaternion.identity);
						spawnObjInfo.currentSpawnCount++;
						totalObjCount++;

					}
					else if( spawnObjInfo.currentSpawnCount < spawnObjInfo.maxSpawnCount)
					{
						
						Instantiate( spawnObjInfo.prefab, spawnPos, Quaternion.identity);
						spawnObjInfo.currentSpawnCount++;
						totalObjCount++;
					}
				}
			}
			
			yield return new WaitForSeconds( 0.1f);
		}
	}
}
