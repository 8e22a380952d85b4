/* Stand-in for the native iOS plug-in that OcManager calls through [DllImport("__Internal")]:
   built into lib__Internal.so next to the player; each function prints its call. */
#include <stdio.h>
#include <string.h>

/* A null string (as the real plug-in's NSString conversion allows) prints as length 0. */

void _saveImgToAlbum(const char *encodedImg)
{
    printf("[iOS] _saveImgToAlbum (%zu base64 chars)\n", encodedImg ? strlen(encodedImg) : 0);
    fflush(stdout);
}

void _shareAction(const char *text, const char *encodedImg)
{
    printf("[iOS] _shareAction %s (%zu base64 chars)\n", text, encodedImg ? strlen(encodedImg) : 0);
    fflush(stdout);
}

void _openOtherApp(const char *platform, const char *clientUri, const char *browserUri)
{
    printf("[iOS] _openOtherApp %s %s %s\n", platform, clientUri, browserUri);
    fflush(stdout);
}

void _openUri(const char *uri)
{
    printf("[iOS] _openUri %s\n", uri);
    fflush(stdout);
}
