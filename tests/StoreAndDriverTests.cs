/*
 * Checks in-app billing and the store starting from the host's first scene, then the AI driver's
 * gizmos and obstacle-avoidance zone inside level 1. The billing tests seed or clear the owned
 * list, the key and storeProducts before the first wait so that start-up code sees them. As in
 * LevelTests, Dispose fails any test that logged an error.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Billing and the store from the host's first scene and menu; the AI-driver pieces in a level.</summary>
public class StoreAndDriverTests : IDisposable
{
	public void Dispose()
	{
		Assert.DoesNotContain(Engine.log, line => line.StartsWith("Error"));
	}

	static bool Logged(string text)
	{
		return LevelTests.Logged(text);
	}

	[Fact]
	public void BillingQueriesTheStoreAndConsumesOwnedPurchases()
	{
		Host.Start(false);
		string sku = Scenes.Skus[1];
		// An owned purchase present at start is found, consumed and reported as purchased, which
		// leaves the owned list empty.
		GoogleIAB.owned.Add(new GooglePurchase { productId = sku });
		Host.Run("wait 0.1");
		Assert.True(Logged("InApp billingSupportedEvent"));
		Assert.Equal(6, OBMENOInAppManager.storeProducts.Count);
		Assert.True(Logged("InApp found owned Item Warning..###" + sku));
		Assert.True(Logged("consumePurchaseSucceededEvent: " + sku));
		Assert.True(Logged("Purchased successfully"));
		Assert.Empty(GoogleIAB.owned);
	}

	[Fact]
	public void WithoutAKeyBillingIsNotStartedAndTheQueryFails()
	{
		Host.Start(false);
		OBMENOInApps.Instance.key = "";
		OBMENOInAppManager.storeProducts = null;
		Host.Run("wait 0.1");
		Assert.False(Logged("InApp billingSupportedEvent"));
		Assert.Null(OBMENOInAppManager.storeProducts);
	}

	[Fact]
	public void StoreLogsOneButtonUntilTheSceneStartsAgain()
	{
		Host.Start(false);
		Host.Run("wait 1");
		// After one logged click the store ignores further clicks until the Menu scene is loaded
		// again.
		Host.Run("click btn3");
		Assert.True(Logged("Btn Click3"));
		Host.Run("click btn5");
		Assert.False(Logged("Btn Click5"));
		Host.Run("load Menu");
		Host.Run("wait 0.02");
		Host.Run("click btn5");
		Assert.True(Logged("Btn Click5"));
	}

	[Fact]
	public void GizmosDrawTheWayLinesAndTheViewPointsWithObstacleAvoidance()
	{
		LevelTests.Play(1);
		Host.Run("gizmos");
		// Way lines are drawn in magenta and view points as small spheres, with the cyan sphere
		// tied to obstacle avoidance.
		Assert.True(Logged("Line (-40.00, 0.00, -60.00) to (-20.00, 0.00, -70.00) RGBA(1, 0, 1, 1)"));
		Assert.True(Logged("Line (-20.00, 0.00, -70.00) to (0.00, 0.00, -60.00) RGBA(1, 0, 1, 1)"));
		Assert.True(Logged("Sphere (-40.00, 0.00, -38.00) radius 0.1 RGBA(0, 1, 1, 1)"));
		Assert.True(Logged("Sphere (-60.00, 0.00, -38.00) radius 0.1 RGBA(0, 1, 0, 1)"));
	}

	[Fact]
	public void ZoneSwitchesObstacleAvoidanceForCarsOfItsTagOnly()
	{
		LevelTests.Play(1);
		GameObject car = GameObject.Find("TrafficCar");
		// The zone turns avoidance on only for a car whose tag matches its own: "Car" switches it
		// on, "TrafficCar" leaves it off.
		car.tag = "Car";
		Host.Run("goto OAZone TrafficCar");
		Host.Run("wait 0.1");
		Assert.True(car.GetComponent<AIDriverController>().useObstacleAvoidance);
		Host.Run("goto Waypoint1 TrafficCar");
		Host.Run("wait 0.1");
		car.tag = "TrafficCar";
		Host.Run("goto OAZone TrafficCar");
		Host.Run("wait 0.1");
		Assert.False(car.GetComponent<AIDriverController>().useObstacleAvoidance);
		// The log is cleared so the cyan check sees only this gizmo pass.
		Engine.log.Clear();
		Host.Run("gizmos");
		Assert.False(Logged("RGBA(0, 1, 1, 1)"));
	}
}
