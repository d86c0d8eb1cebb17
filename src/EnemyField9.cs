/// <summary>
/// Builds one field's enemy layout as an iterator that deploys one group through
/// theHost.DeployEnemy each time the caller advances it. The early groups are rings of enemies
/// centred on (0, 2000), growing from radius 80 out to 1000, ending with eight small rings placed
/// around that centre. Later groups use fixed coordinates. The last group adds a few enemies that
/// depend on randomness, SortieManager.itsLongLevel or CalenderManager. In most ring groups the
/// Vector2 and the first two Vector3 components are the same point, and RandomOnUnitCircle is
/// inherited from EnemyFieldDefinition.
/// </summary>
[System.Serializable]
public class EnemyField9 : EnemyFieldDefinition {
    public EnemyField9() {
    }
    /// <summary>
    /// Each yield return null ends one batch, so a caller that stops iterating early leaves the
    /// later groups undeployed. The three locals are reused by every loop.
    /// </summary>
    public override System.Collections.IEnumerator StartEnemies(EnemyFieldManager theHost) {
        int theIndexX;
        float thePointX;
        float thePointY;
        // This single enemy sits at (0, 2000), the centre that the ring loops below are built
        // around.
        theHost.DeployEnemy(12, new UnityEngine.Vector2(0f, 2000f), new UnityEngine.Vector3(0f, 2000f, 0f), 0f);
        yield return null;
        for (theIndexX = 0; theIndexX < 15; theIndexX++) {
            // Step 2 gives x = 32, 34, … 60 for indices 0 to 14. Each enemy goes to (-x, 1990),
            // and the same x becomes the Vector3's third component, so the row position and that
            // value grow together.
            thePointX = 32 + theIndexX * 2;
            theHost.DeployEnemy(9, new UnityEngine.Vector2(-thePointX, 1990f), new UnityEngine.Vector3(0f, 2000f, thePointX), -45f);
        }
        yield return null;
        for (theIndexX = 0; theIndexX < 64; theIndexX++) {
            // 0.098175 is about 2π/64, so the 64 indices cover a full turn in 5.625° steps. Sin
            // gives x and cos gives y, so index 0 lands at (0, 2080), straight above the centre,
            // and later indices move toward +x.
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.098175f) * 80;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.098175f) * 80 + 2000;
            theHost.DeployEnemy(85, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
        }
        yield return null;
        for (theIndexX = 0; theIndexX < 12; theIndexX++) {
            // 0.5236 is about π/6, giving 12 points 30° apart at radius 135.
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.5236f) * 135;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.5236f) * 135 + 2000;
            theHost.DeployEnemy(10, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
        }
        for (theIndexX = 0; theIndexX < 24; theIndexX++) {
            // 0.2618 is about π/12, giving 24 points 15° apart. The +0.5 shifts each point by half
            // a step, so index 0 sits at 7.5° rather than directly above the centre.
            thePointX = UnityEngine.Mathf.Sin((theIndexX + 0.5f) * 0.2618f) * 180;
            thePointY = UnityEngine.Mathf.Cos((theIndexX + 0.5f) * 0.2618f) * 180 + 2000;
            theHost.DeployEnemy(10, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
        }
        yield return null;
        for (theIndexX = 0; theIndexX < 16; theIndexX++) {
            // 0.3927 is about π/8, giving 16 points 22.5° apart. The 0.19635 offset is half a
            // step, so no point lies on the vertical axis.
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.3927f + 0.19635f) * 250;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.3927f + 0.19635f) * 250 + 2000;
            theHost.DeployEnemy(30, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
        }
        yield return null;
        for (theIndexX = 0; theIndexX < 64; theIndexX++) {
            // This uses the same 64-step angle as the radius-80 ring, so each enemy lines up
            // radially with one in that inner ring.
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.098175f) * 320;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.098175f) * 320 + 2000;
            theHost.DeployEnemy(19, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
        }
        yield return null;
        for (theIndexX = 0; theIndexX < 6; theIndexX++) {
            // 1.0472 is about π/3, giving 6 points 60° apart at radius 400. Unlike the other
            // rings, every one gets the same Vector3 (0, 2000, 400) and -30 as the last argument.
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 1.0472f) * 400;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 1.0472f) * 400 + 2000;
            theHost.DeployEnemy(41, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(0f, 2000f, 400f), -30f);
        }
        yield return null;
        for (theIndexX = 0; theIndexX < 12; theIndexX++) {
            // The 0.1309 offset is 7.5°, a quarter of the 30° step.
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.5236f + 0.1309f) * 650;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.5236f + 0.1309f) * 650 + 2000;
            theHost.DeployEnemy(52, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 50f), 0f);
        }
        yield return null;
        for (theIndexX = 0; theIndexX < 12; theIndexX++) {
            // The 0.3927 offset is 22.5°, so this radius-700 ring is rotated 15° against the
            // radius-650 ring above.
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.5236f + 0.3927f) * 700;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.5236f + 0.3927f) * 700 + 2000;
            theHost.DeployEnemy(30, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
        }
        yield return null;
        for (theIndexX = 0; theIndexX < 12; theIndexX++) {
            // The 0.2618 offset is 15°, half of the 30° step.
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.5236f + 0.2618f) * 1000;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.5236f + 0.2618f) * 1000 + 2000;
            theHost.DeployEnemy(65, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
        }
        yield return null;
        for (theIndexX = 0; theIndexX < 8; theIndexX++) {
            // Each index places one point on each of eight radius-16 rings of 8 points (0.7854 is
            // about π/4), 64 enemies in all. The centres (±50, 980), (±50, 3020), (-1020,
            // 1950/2050) and (1020, 1950/2050) form pairs about 1020 below, above, left and right
            // of (0, 2000).
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.7854f) * 16 - 50;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.7854f) * 16 + 980;
            theHost.DeployEnemy(22, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.7854f) * 16 + 50;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.7854f) * 16 + 980;
            theHost.DeployEnemy(22, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.7854f) * 16 - 1020;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.7854f) * 16 + 1950;
            theHost.DeployEnemy(22, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.7854f) * 16 - 1020;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.7854f) * 16 + 2050;
            theHost.DeployEnemy(22, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.7854f) * 16 - 50;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.7854f) * 16 + 3020;
            theHost.DeployEnemy(22, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.7854f) * 16 + 50;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.7854f) * 16 + 3020;
            theHost.DeployEnemy(22, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.7854f) * 16 + 1020;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.7854f) * 16 + 1950;
            theHost.DeployEnemy(22, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
            thePointX = UnityEngine.Mathf.Sin(theIndexX * 0.7854f) * 16 + 1020;
            thePointY = UnityEngine.Mathf.Cos(theIndexX * 0.7854f) * 16 + 2050;
            theHost.DeployEnemy(22, new UnityEngine.Vector2(thePointX, thePointY), new UnityEngine.Vector3(thePointX, thePointY, 0f), 0f);
        }
        yield return null;
        // The first three lie 1250 from (0, 2000), above, left and right. The last three step down
        // in y by 100, with Vector3 points 100 further out sideways and 50 lower.
        theHost.DeployEnemy(17, new UnityEngine.Vector2(0f, 3250f), new UnityEngine.Vector3(0f, 3250f, 50f), 0f);
        theHost.DeployEnemy(17, new UnityEngine.Vector2(-1250f, 2000f), new UnityEngine.Vector3(-1250f, 2000f, 50f), 0f);
        theHost.DeployEnemy(17, new UnityEngine.Vector2(1250f, 2000f), new UnityEngine.Vector3(1250f, 2000f, 50f), 0f);
        theHost.DeployEnemy(17, new UnityEngine.Vector2(-100f, 1000f), new UnityEngine.Vector3(-200f, 950f, 50f), 0f);
        theHost.DeployEnemy(17, new UnityEngine.Vector2(100f, 900f), new UnityEngine.Vector3(200f, 850f, 50f), 0f);
        theHost.DeployEnemy(17, new UnityEngine.Vector2(-100f, 800f), new UnityEngine.Vector3(-200f, 750f, 50f), 0f);
        yield return null;
        // Same pattern as the group before, but 1500 from the centre, with the lower three at y
        // 700, 600 and 500.
        theHost.DeployEnemy(80, new UnityEngine.Vector2(0f, 3500f), new UnityEngine.Vector3(0f, 3500f, 50f), 0f);
        theHost.DeployEnemy(80, new UnityEngine.Vector2(-1500f, 2000f), new UnityEngine.Vector3(-1500f, 2000f, 50f), 0f);
        theHost.DeployEnemy(80, new UnityEngine.Vector2(1500f, 2000f), new UnityEngine.Vector3(1500f, 2000f, 50f), 0f);
        theHost.DeployEnemy(80, new UnityEngine.Vector2(50f, 700f), new UnityEngine.Vector3(200f, 650f, 50f), 0f);
        theHost.DeployEnemy(80, new UnityEngine.Vector2(-50f, 600f), new UnityEngine.Vector3(-200f, 550f, 50f), 0f);
        theHost.DeployEnemy(80, new UnityEngine.Vector2(50f, 500f), new UnityEngine.Vector3(200f, 450f, 50f), 0f);
        yield return null;
        // Mirrored pairs: the left enemy of each pair gets 0 as the last argument and the right
        // one gets 5, as in the next group.
        theHost.DeployEnemy(77, new UnityEngine.Vector2(-500f, 400f), new UnityEngine.Vector3(-450f, 350f, 0f), 0f);
        theHost.DeployEnemy(77, new UnityEngine.Vector2(500f, 400f), new UnityEngine.Vector3(450f, 350f, 0f), 5f);
        theHost.DeployEnemy(77, new UnityEngine.Vector2(-250f, 400f), new UnityEngine.Vector3(-220f, 300f, 0f), 0f);
        theHost.DeployEnemy(77, new UnityEngine.Vector2(250f, 400f), new UnityEngine.Vector3(220f, 300f, 0f), 5f);
        yield return null;
        theHost.DeployEnemy(67, new UnityEngine.Vector2(-400f, 300f), new UnityEngine.Vector3(-400f, 200f, 50f), 0f);
        theHost.DeployEnemy(67, new UnityEngine.Vector2(400f, 300f), new UnityEngine.Vector3(400f, 200f, 50f), 5f);
        theHost.DeployEnemy(67, new UnityEngine.Vector2(-200f, 350f), new UnityEngine.Vector3(-200f, 220f, 0f), 0f);
        theHost.DeployEnemy(67, new UnityEngine.Vector2(200f, 350f), new UnityEngine.Vector3(200f, 220f, 0f), 5f);
        theHost.DeployEnemy(67, new UnityEngine.Vector2(-200f, 300f), new UnityEngine.Vector3(-200f, 200f, 0f), 0f);
        theHost.DeployEnemy(67, new UnityEngine.Vector2(200f, 300f), new UnityEngine.Vector3(200f, 200f, 0f), 5f);
        yield return null;
        theHost.DeployEnemy(94, new UnityEngine.Vector2(0f, 500f), new UnityEngine.Vector3(0f, 750f, 300f), 0f);
        theHost.DeployEnemy(94, new UnityEngine.Vector2(0f, 350f), new UnityEngine.Vector3(0f, 400f, 200f), 0f);
        theHost.DeployEnemy(94, new UnityEngine.Vector2(100f, 300f), new UnityEngine.Vector3(50f, 10f, 50f), 0f);
        yield return null;
        theHost.DeployEnemy(63, new UnityEngine.Vector2(0f, 280f), new UnityEngine.Vector3(0f, 280f, 0f), 0f);
        yield return null;
        // RandomOnUnitCircle returns a unit vector, so this enemy starts 10000 from the origin in
        // a random whole-degree direction. The next two sit below the origin at y -1100 and -1000.
        theHost.DeployEnemy(99, RandomOnUnitCircle() * 10000f, new UnityEngine.Vector3(0f, 0f, 10000f), -30f);
        theHost.DeployEnemy(98, new UnityEngine.Vector2(0f, -1100f), new UnityEngine.Vector3(0f, -1100f, 0f), 5f);
        theHost.DeployEnemy(93, new UnityEngine.Vector2(-50f, -1000f), new UnityEngine.Vector3(0f, -1000f, 50f), 5f);
        // This runs only when itsLongLevel exceeds 10. The int overload of Random.Range returns
        // 4000 to 5999, so the distance is a whole number in that range.
        if (10 < SortieManager.itsLongLevel) theHost.DeployEnemy(66, RandomOnUnitCircle() * UnityEngine.Random.Range(4000, 6000), new UnityEngine.Vector3(0f, 0f, 10000f), 0f);
        // Deployed only when CalenderManager.TestDate reports the APRILFOOL date type.
        if (CalenderManager.TestDate(CalenderManagerDateType.APRILFOOL)) theHost.DeployEnemy(3, new UnityEngine.Vector2(0f, -390f), new UnityEngine.Vector3(0f, 0f, 250f), 1f);
        // Because && short-circuits, Random.value is drawn only when RefHour is 2 and RefMinute is
        // at most 30. Even then it is below 0.3 only about 30% of the time.
        if (CalenderManager.RefHour() == 2 && CalenderManager.RefMinute() <= 30 && UnityEngine.Random.value < 0.3f) theHost.DeployEnemy(87, new UnityEngine.Vector2(0f, -360f), new UnityEngine.Vector3(0f, 0f, 280f), 1f);
    }
    /// <summary>
    /// Replaces the base class's "unknown" name.
    /// </summary>
    public override string GetFieldName() => "Central Fort";
}
