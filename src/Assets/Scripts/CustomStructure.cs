using System.Collections.Generic;

namespace CustomStructure
{
	public enum MissileType { Normal }

	// index in an AI country's listMyMissiles: 0 conventional design, 1 nuclear design
	public enum icbm { KN24_A1 = 1 }

	// one missile part (warhead 100x, fuel body 200x, engine 300x): what it adds to a missile
	public struct stMissilePartData
	{
		public int code;
		public string name;
		public int level;
		public float damage;
		public float range;
		public float thrust;
		public float weight;
		public float radiation;
		public float price;
		public bool nuclear;
		public float duration;
		public float maintenance;
	}

	// a missile design: its figures are the sums of what its three parts add
	public struct stMissileData
	{
		public string missileID;
		public string missileName;
		public MissileType missileType;
		public int slotNumber;
		public int count;
		public int countToProduce;
		public bool isActivated;
		public bool isProducing;
		public float productionTimeElapsedEach;
		public stMissilePartData PartHead;
		public stMissilePartData PartFuel;
		public stMissilePartData PartEngine;

		public float GetEachDamage() { return PartHead.damage + PartFuel.damage + PartEngine.damage; }
		public float GetRange() { return PartHead.range + PartFuel.range + PartEngine.range; }
		public float GetThrust() { return PartHead.thrust + PartFuel.thrust + PartEngine.thrust; }
		public float GetEachWeight() { return PartHead.weight + PartFuel.weight + PartEngine.weight; }
		public float GetEachRadiation() { return PartHead.radiation + PartFuel.radiation + PartEngine.radiation; }
		public float GetProductionCost() { return PartHead.price + PartFuel.price + PartEngine.price; }
		public float GetProductionTime() { return PartHead.duration + PartFuel.duration + PartEngine.duration; }

		// thrust-to-weight ratio
		public float GetEachSpeed() { return GetThrust() / GetEachWeight(); }

		// range in km as the angle (degrees) it spans at the earth's centre
		public float GetConvertedRange() { return GetRange() / 40075f * 360f; }

		// every member is a value or an immutable string, so a copy is a deep copy
		public stMissileData DeepClone() { return this; }
	}

	public static class Tools
	{
		public static void Swap<T>(List<T> list, int indexA, int indexB)
		{
			T temp = list[indexA];
			list[indexA] = list[indexB];
			list[indexB] = temp;
		}
	}
}
