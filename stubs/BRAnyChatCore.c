/*
 * Stand-in for the native conferencing SDK (BRAnyChatCore), which can't be had here: it exports
 * only the BRAC_ calls that MelnoZa.Network.NetworkAPI makes, and keeps what they set in memory.
 * No server, sound card or capture device is touched: the speak state is kept per user id, the
 * volume per sound-card device, and the capture devices' names are read from the environment
 * variables BRAC_VIDEO_CAPTURE and BRAC_AUDIO_CAPTURE, separated by ';'.
 * Every call returns 0 on success and STUB_FAILED otherwise.
 */
#include <stdlib.h>
#include <string.h>

#define STUB_FAILED 1
#define NAME_BUFFER 50      /* the caller reads 50 bytes of each enumerated name */
#define NAME_LENGTH 256

struct speaker
{
    int userId;
    int state;              /* 0 closed, 1 open */
    struct speaker *next;
};

struct capture
{
    const char *variable;
    char current[NAME_LENGTH];
    int selected;           /* 0 until a Select names a listed device: the first one is current */
};

static struct speaker *speakers;
static int volumes[2] = { 50, 50 };    /* 0 mic, 1 speaker */
static struct capture videoCapture = { "BRAC_VIDEO_CAPTURE" };
static struct capture audioCapture = { "BRAC_AUDIO_CAPTURE" };

static struct speaker *find_speaker(int userId)
{
    struct speaker *speaker;
    for (speaker = speakers; speaker != NULL; speaker = speaker->next)
    {
        if (speaker->userId == userId)
        {
            return speaker;
        }
    }
    return NULL;
}

int BRAC_GetSpeakState(int userId, int *state)
{
    struct speaker *speaker = find_speaker(userId);
    *state = speaker != NULL ? speaker->state : 0;
    return 0;
}

int BRAC_UserSpeakControl(int userId, int open)
{
    struct speaker *speaker = find_speaker(userId);
    if (speaker == NULL)
    {
        speaker = calloc(1, sizeof *speaker);
        speaker->userId = userId;
        speaker->next = speakers;
        speakers = speaker;
    }
    speaker->state = open ? 1 : 0;
    return 0;
}

int BRAC_AudioGetVolume(int device, int *volume)
{
    if (device < 0 || device > 1)
    {
        return STUB_FAILED;
    }
    *volume = volumes[device];
    return 0;
}

int BRAC_AudioSetVolume(int device, int volume)
{
    if (device < 0 || device > 1 || volume < 0 || volume > 100)
    {
        return STUB_FAILED;
    }
    volumes[device] = volume;
    return 0;
}

/* Copies the index-th name of the capture's list into name; returns 0 when the list is shorter. */
static int listed_name(const struct capture *capture, int index, char *name)
{
    const char *list = getenv(capture->variable);
    size_t length;
    while (list != NULL && *list != '\0')
    {
        length = strcspn(list, ";");
        if (index-- == 0)
        {
            if (length >= NAME_LENGTH)
            {
                length = NAME_LENGTH - 1;
            }
            memcpy(name, list, length);
            name[length] = '\0';
            return 1;
        }
        list += list[length] == ';' ? length + 1 : length;
    }
    return 0;
}

static int enum_capture(const struct capture *capture, char **deviceNames, int *deviceCount)
{
    char name[NAME_LENGTH];
    size_t size;
    int written = 0;
    while (written < *deviceCount && listed_name(capture, written, name))
    {
        size = strlen(name) + 1;
        deviceNames[written] = calloc(size < NAME_BUFFER ? NAME_BUFFER : size, 1);
        strcpy(deviceNames[written++], name);
    }
    *deviceCount = written;
    return 0;
}

static int select_capture(struct capture *capture, const char *captureName)
{
    char name[NAME_LENGTH];
    int index;
    for (index = 0; listed_name(capture, index, name); index++)
    {
        if (strcmp(name, captureName) == 0)
        {
            strcpy(capture->current, name);
            capture->selected = 1;
            return 0;
        }
    }
    return STUB_FAILED;
}

static int get_current_capture(struct capture *capture, char *deviceName, int length)
{
    if (length <= 0)
    {
        return STUB_FAILED;
    }
    if (!capture->selected && !listed_name(capture, 0, capture->current))
    {
        capture->current[0] = '\0';
    }
    strncpy(deviceName, capture->current, length - 1);
    deviceName[length - 1] = '\0';
    return 0;
}

int BRAC_EnumVideoCapture(char **deviceNames, int *deviceCount)
{
    return enum_capture(&videoCapture, deviceNames, deviceCount);
}

int BRAC_SelectVideoCapture(const char *captureName)
{
    return select_capture(&videoCapture, captureName);
}

int BRAC_GetCurVideoCapture(char *deviceName, int length)
{
    return get_current_capture(&videoCapture, deviceName, length);
}

int BRAC_EnumAudioCapture(char **deviceNames, int *deviceCount)
{
    return enum_capture(&audioCapture, deviceNames, deviceCount);
}

int BRAC_SelectAudioCapture(const char *captureName)
{
    return select_capture(&audioCapture, captureName);
}

int BRAC_GetCurAudioCapture(char *deviceName, int length)
{
    return get_current_capture(&audioCapture, deviceName, length);
}
