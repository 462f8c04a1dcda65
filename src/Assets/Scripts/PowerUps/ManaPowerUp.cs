/*
 * Power-up that grants mana equal to ManaReceived times quality, with the fraction dropped.
 */
namespace Assets.Scripts.PowerUps {
    public class ManaPowerUp : PowerUpBase {

        public int ManaReceived;

        public override void Effect(MasterPlayerBase playerBase) {
            playerBase.AddMana((int)(ManaReceived * this.powerUpQuality));
        }
    }
}
