/*
 * Two scripted runs of level1, each checking static game flags and scene objects after every input
 * step: one picks honey syrup, pours it on a pancake and eats it, and the other drops berry
 * toppings until the pancake is done; both must reach the Eating scene before EatAndGoBack.
 */
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class PancakeTests : GameTest
    {
        [Fact]
        public void SyrupIsChosenAndPouredThenThePancakeIsEaten()
        {
            Open("level1");
            Play("tap мед", "wait 1");
            // Both sides go through the Color32-to-Color conversion, so 215 becomes 215/255 on
            // each side and the exact component compare matches.
            Assert.Equal((Color)new Color32(255, 215, 0, 255), (Color)Drawline.colorsirop);
            Assert.True(stolblin.activesirop);
            Play("hold блин2 1", "drag блин2 0.2,-1.2 0.5");
            Vector3[] line = Host.Find("Drawline").GetComponent<LineRenderer>().positions;
            Assert.Equal(26, line.Length);
            Assert.Equal(-1, line[0].y, 3);
            Assert.False(Drawline.pancakeDone);
            LineParticle syrup = Host.Find("блин2").GetComponentInChildren<LineParticle>();
            Assert.NotEmpty(syrup.pointVector3);
            Assert.Equal((Color)new Color32(255, 215, 0, 255), syrup.m_ColorLine.colorKeys[0].color);
            Play("hold 0.2,-1.2 1", "wait 2");
            Assert.Equal("Eating", Scene);
            Assert.True(EatingController.blin);
            Assert.Equal(46, EatingController.Instance.Instans.transform.Find("блин21").GetComponent<SpriteRenderer>().sortingOrder);
            Assert.Contains("[sound] hp-30", Since());
            EatAndGoBack();
        }

        [Fact]
        public void ThirdToppingDropFinishesThePancake()
        {
            Open("level1");
            // The berry dropped at 5,5 lands off the pancake, so only one topping is attached to
            // блин22 and the pancake is not yet done.
            Play("tap ваниль", "drag \"ягода 1\" блин1", "drag \"ягода 2\" 5,5");
            Assert.Equal(1, Host.Find("блин22").transform.childCount);
            Assert.False(Drawline.pancakeDone);
            Play("drag \"ягода 3\" блин1", "wait 3");
            Assert.Equal("Eating", Scene);
            Assert.True(stolblin.dest);
            // The pancake is found under DontDest after the scene change, holding two toppings,
            // which shows the missed drop was not counted.
            Assert.Equal(2, Host.Find("DontDest").transform.Find("блин22").childCount);
            EatAndGoBack();
        }
    }
}
