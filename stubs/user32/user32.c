/* Stand-in for Windows' user32.dll SendMessage, which Mono lacks: Mono's ListView is drawn by
   Mono itself, so a message such as LVM_SETICONSPACING has no native window to go to. Returns 0. */
void *SendMessage(void *hWnd, unsigned int msg, void *wParam, void *lParam)
{
    return 0;
}
