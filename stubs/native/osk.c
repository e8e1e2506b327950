/* Stand-in for osk.exe, the Windows on-screen keyboard that the signer starts when a text field
 * gets focus (OSK setting "1") and kills when it hides the keyboard. A plain stand-in: it draws
 * nothing and runs until it is killed. Built as bin/osk.exe (a process Mono names "osk", as
 * Windows does); the start command puts bin on PATH, where the signer finds it. */
#include <unistd.h>

int main(void)
{
    for (;;)
        pause();
}
