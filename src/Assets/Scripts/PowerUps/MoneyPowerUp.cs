/*
 * Power-up that adds MoneyReceived times quality, with the fraction dropped, to the player's
 * current money.
 */
namespace Assets.Scripts.PowerUps {

    public class MoneyPowerUp : PowerUpBase {

        public int MoneyReceived;

        public override void Effect(MasterPlayerBase playerBase) {
            playerBase.CurrentMoney += (int)(MoneyReceived * this.powerUpQuality);
        }
    }
}
