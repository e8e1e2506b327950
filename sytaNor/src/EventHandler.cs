/*
 * Four delegate types: one takes a sender and EventArgs, three take nothing, none returns a value.
 */
using System;
using System.Windows.Forms;

namespace sytaNor
{
    delegate void InvokeLoadForm(object sender, EventArgs e);
    delegate void InvokeCloseForm();
    delegate void InvokeEnableButtons();
    delegate void InvokeDisableButtons();
}
