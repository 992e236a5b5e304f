/*
 * Walks through the forgot-password flow that starts on the log-in page. AskForANewPassword fills
 * the recovery form with a fixed email and birth date and the card number it is given. SetPassword
 * then fills the password and confirmation entries on the next page and submits them. The tests
 * cover a successful change and logging in afterwards, a rejected card, the order of the field
 * checks, and a NewPassword page pushed directly so the service refuses it. Alerts are read from
 * Phone.Transcript.
 */
using System;
using Xunit;
using ZensaNex.CydeLio.App.Views;

namespace ZensaNex.CydeLio.App.Tests
{
    public class PasswordRecoveryTests : PhoneTest
    {
        const string Email = "carla.mendoza@correo.example";

        /// <summary>
        /// Must be called from the log-in page, because it begins by pressing the forgot-password
        /// button.
        /// </summary>
        void AskForANewPassword(string card)
        {
            Press("button: ¿Olvidaste tu contraseña?");
            // The partial label "(Correo" is enough to pick out the email entry's line.
            Press("entry: (Correo", Email);
            Press("entry: (Número de Tarjeta)", card);
            Press("picker: Día", "15");
            Press("picker: Mes", "07");
            Press("picker: Año", "1978");
            Press("button: Enviar");
        }

        void SetPassword(string password, string confirmation)
        {
            Press("entry:", password);
            // Both entries match "entry:", so nth 1 selects the second one, the confirmation.
            Press("entry:", confirmation, 1);
            Press("button: Enviar");
        }

        [Fact]
        public void AMemberSetsANewPasswordAndLogsInWithIt()
        {
            // Produces for example "Nueva#4821a": 11 characters with a symbol, so it passes the
            // length and symbol checks tested below.
            var password = "Nueva#" + new Random().Next(1000, 9999) + "a";

            AskForANewPassword("4000555566667777");
            Assert.StartsWith("== NewPassword ==", Screen);
            SetPassword(password, password);

            Assert.Contains("alert: Correcto / La contraseña se cambió correctamente.", Phone.Transcript);
            Assert.StartsWith("== MainPage ==", Screen);
            // Socia*2025 must now be refused, leaving the error on the log-in page.
            LogIn(Email, "Socia*2025");
            Assert.Contains("Usuario y/o contraseña incorrecta", Screen);
            LogIn(Email, password);
            Assert.Contains("¡Bienvenid@ Carla Mendoza!", Screen);
        }

        [Fact]
        public void AWrongCardNumberIsNotAccepted()
        {
            // This card differs from the accepted one only in its last digit.
            AskForANewPassword("4000555566667770");

            Assert.Contains("alert: Error / Ocurrio un error, intentalo más tarde.", Phone.Transcript);
            Assert.StartsWith("== ForgotPassword ==", Screen);
        }

        [Fact]
        public void TheFormsCheckTheirFields()
        {
            Press("button: ¿Olvidaste tu contraseña?");
            // Submitting the empty form reports the missing email first.
            Press("button: Enviar");
            Assert.Contains("alert: Error / Debes ingresar un correo", Phone.Transcript);

            // Cancelar returns to the log-in page, so AskForANewPassword can press the forgot
            // button again.
            Press("button: Cancelar");
            AskForANewPassword("4000555566667777");
            SetPassword("Nueva#2026a", "Nueva#2026b");
            Assert.Contains("alert: Atención / La nueva contraseña y la contraseña de confirmación no coinciden.", Phone.Transcript);
            // "Nue#20a" is 7 characters, one short of the minimum.
            SetPassword("Nue#20a", "Nue#20a");
            Assert.Contains("alert: Atención / La contraseña debe contener al menos 8 caracteres.", Phone.Transcript);
            // Ten characters long, but it has no symbol.
            SetPassword("Nueva2026a", "Nueva2026a");
            Assert.Contains("alert: Atención / La contraseña debe contener al menos un símbolo.", Phone.Transcript);
            Assert.StartsWith("== NewPassword ==", Screen);
        }

        [Fact]
        public void TheServicesRefusalIsShown()
        {
            // Opens NewPassword with 0 directly and skips the recovery form.
            Phone.Run(() => Phone.App.MainPage.Navigation.PushModalAsync(new NewPassword(0)));

            SetPassword("Nueva#2026a", "Nueva#2026a");

            Assert.Contains("alert: Atención / Usuario no encontrado.", Phone.Transcript);
            AssertNoCrash();
        }
    }
}
