/*
 * Tests two parts of the game on their own, without building a scene: the cube pooler filling at
 * start and growing when every cube is in use, and a game data field whose change survives a save,
 * a reload and a fresh data load.
 */
using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The first commit's own scripts on the engine and data stand-ins, before a whole scene.</summary>
    public class EngineTests : GameTest
    {
        [Fact]
        public void CubePoolerFillsOnStartAndHandsOutInactiveCubesThenGrows()
        {
            var pooler = new GameObject("poolerObject").AddComponent<cubePooler>();
            pooler.poolerObject = pooler.gameObject;
            pooler.pooledObject = new GameObject("Cube");
            pooler.pooledAmount = 2;
            // One frame lets the pooler fill its pool; the assert below expects pooledAmount
            // children.
            Engine.Frame();

            Assert.Equal(2, pooler.poolerObject.transform.childCount);
            var first = cubePooler.current.getPooledObject(true);
            Assert.False(first.activeSelf);
            Assert.NotNull(first.GetComponent<Rigidbody>());
            first.SetActive(true);
            var second = cubePooler.current.getPooledObject(false);
            Assert.NotSame(first, second);
            Engine.Frame();
            Assert.Null(second.GetComponent<Rigidbody>());
            second.SetActive(true);
            // Both cubes are active now, so a non-null cube means the pool grew, making three.
            Assert.NotNull(cubePooler.current.getPooledObject(false));
            Assert.Equal(3, pooler.pooledObjects.Count);
        }

        [Fact]
        public void DataFileLoadsAndAChangedFieldOutlivesAReload()
        {
            var floors = GDEDataManager.GetAllItems<GDEtowerData>();
            Assert.NotEmpty(floors);
            float rent = floors[0].Rent;
            floors[0].Rent = rent + 7;

            // A save, a reload and a fresh data load show the new Rent is read back from the
            // prefs.
            PlayerPrefs.Save();
            PlayerPrefs.Reload();
            GDEDataManager.Init("gde_data", false);
            Assert.Equal(rent + 7, GDEDataManager.GetAllItems<GDEtowerData>()[0].Rent);

            // Reset_Rent brings the field back to the data file's value, which a fresh read then
            // returns.
            floors[0].Reset_Rent();
            Assert.Equal(rent, GDEDataManager.GetAllItems<GDEtowerData>()[0].Rent);
        }
    }
}
