// Stand-in for the phone's native bridge library JNIPlugin (the Android side is not available here): keeps what the game sends and answers the bike's reply from the file that JNIPLUGIN_REPLY names.
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef void (*DebugFunction)(const char *message);

static DebugFunction debugFunction;
static char *gameDataCache, *gameData, *reply;
static int mainUpdates;

static char *keep(char *old, const char *data)
{
	free(old);
	return strdup(data ? data : "");
}

void SetDebugFunction(DebugFunction fp)
{
	debugFunction = fp;
}

int createMain(void)
{
	mainUpdates = 0;
	if (debugFunction)
		debugFunction("createMain: bike bridge started");
	return 1;
}

int updateMain(void)
{
	return ++mainUpdates;
}

int updateGameDataCache(const char *data)
{
	gameDataCache = keep(gameDataCache, data);
	return (int)strlen(gameDataCache);
}

// The reply is read anew on every call, so the bike's answer can change while the game runs.
const char *updateJson(const char *data)
{
	const char *path = getenv("JNIPLUGIN_REPLY");
	FILE *f = path && *path ? fopen(path, "rb") : NULL;
	long n = f && fseek(f, 0, SEEK_END) == 0 ? ftell(f) : 0;
	gameData = keep(gameData, data);
	free(reply);
	reply = calloc(n > 0 ? n + 1 : 1, 1);
	if (n > 0) {
		rewind(f);
		n = (long)fread(reply, 1, n, f);
		reply[n] = 0;
	}
	if (f)
		fclose(f);
	return reply;
}
