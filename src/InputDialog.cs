/*
 * Builds a modal prompt with one text box and OK and Cancel buttons. The ref parameter both seeds
 * the box and receives what was typed. It receives it only when the prompt closes with OK, so a
 * cancelled prompt leaves the caller's value as it was.
 */
using System.Drawing;
using System.Windows.Forms;

internal static class InputDialog
{
    /// <summary>
    /// A small modal dialog with the prompt and a text box holding text. On OK, text is set to
    /// what was typed.
    /// </summary>
    public static DialogResult ShowInputDialog(string title, string prompt, ref string text)
    {
        Form form = new Form();
        Label label = new Label();
        TextBox textBox = new TextBox();
        Button okButton = new Button();
        Button cancelButton = new Button();
        form.Text = title;
        form.ClientSize = new Size(400, 110);
        form.FormBorderStyle = FormBorderStyle.FixedDialog;
        form.StartPosition = FormStartPosition.CenterScreen;
        form.MinimizeBox = false;
        form.MaximizeBox = false;
        label.Text = prompt;
        label.SetBounds(9, 9, 382, 32);
        textBox.Text = text;
        textBox.SetBounds(12, 44, 376, 20);
        okButton.Text = "OK";
        okButton.DialogResult = DialogResult.OK;
        okButton.SetBounds(232, 78, 75, 23);
        cancelButton.Text = "Cancel";
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.SetBounds(313, 78, 75, 23);
        form.Controls.AddRange(new Control[] { label, textBox, okButton, cancelButton });
        // Enter and Escape act as the two buttons, and each button's DialogResult closes the form
        // with that result.
        form.AcceptButton = okButton;
        form.CancelButton = cancelButton;
        DialogResult dialogResult = form.ShowDialog();
        if (dialogResult == DialogResult.OK)
        {
            // The text is read before Dispose below, while the text box still exists.
            text = textBox.Text;
        }
        // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
        form.Dispose();
        return dialogResult;
    }
}
