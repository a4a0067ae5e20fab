/* Stand-in for the game's iOS native plug-in (the functions IphoneInterface imports from
 * "__Internal"): each prints "ios NAME ARGS" and does nothing else. Built to lib__Internal.so
 * beside the Player by Player/Player.csproj. */
#include <stdio.h>

static void say(const char *name, const char *a, const char *b)
{
	printf("ios %s%s%s%s%s\n", name, a ? " " : "", a ? a : "", b ? " " : "", b ? b : "");
	fflush(stdout);
}

void _startup(void) { say("_startup", NULL, NULL); }
void _ShowWainingBox(const char *strTitle, const char *strText) { say("_ShowWainingBox", strTitle, strText); }
void _openAppaleShop(const char *appid) { say("_openAppaleShop", appid, NULL); }
void _showAllAppaleShop(const char *developName) { say("_showAllAppaleShop", developName, NULL); }
void _goToAppStoreRate(const char *appId) { say("_goToAppStoreRate", appId, NULL); }
void _openWebUrl(const char *url) { say("_openWebUrl", url, NULL); }
