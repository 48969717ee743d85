/*
 * Checks the pool: a request takes the single pooled copy of shapes[0], which stays parented under
 * the pool, and once none is left a new, active, unparented copy is made.
 */
using UnityEngine;
using Xunit;

public class PoolTests : GameTest
{
	[Fact]
	public void HandsOutAPooledCopyWhileOneIsFreeElseANewCopy ()
	{
		PoolManager pool = PoolManager.Instance;
		GameObject prefab = ShapeManagerScript.Instance.shapes [0];
		Assert.Equal (1, pool.GetLength ("0"));

		GameObject pooled = pool.GetObjectFromPool (prefab);
		Assert.Same (pool.transform, pooled.transform.parent);
		Assert.Equal (0, pool.GetLength ("0"));

		GameObject fresh = pool.GetObjectFromPool (prefab);
		Assert.NotSame (pooled, fresh);
		Assert.Null (fresh.transform.parent);
		Assert.True (fresh.activeSelf);
	}
}
