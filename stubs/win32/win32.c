/*
 * STAND-IN for the Windows API calls that Mono lacks and that the program's jobs reach
 * (kernel32, mpr, netapi32, advapi32). Each does the real work on Linux where there is one:
 * CopyFileEx copies with its progress callback, QueryPerformance* read the monotonic clock,
 * WNetAddConnection2W succeeds where the shared folder exists. A sign-in (LogonUser) is refused.
 * Windows paths are read as Mono reads them with MONO_IOMAP=all: '\' is '/', and a UNC path
 * \\host\share\x is the folder /host/share/x. The assemblies map these DLL names here with
 * <dllmap> entries in their .config files.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

typedef int32_t BOOL;
typedef uint16_t WCHAR;

#define PROGRESS_CONTINUE 0
#define CALLBACK_CHUNK_FINISHED 0
#define CALLBACK_STREAM_SWITCH 1
#define ERROR_BAD_NETPATH 53
#define ERROR_REQUEST_ABORTED 1235
#define ERROR_LOGON_FAILURE 1326
#define NERR_UnknownDevDir 2116

typedef int32_t (*CopyProgressRoutine)(int64_t total, int64_t transferred, int64_t streamSize,
	int64_t streamTransferred, uint32_t streamNumber, uint32_t reason, void *source,
	void *destination, void *data);

/* A Windows path as a Linux one, in a buffer the caller frees. */
static char *linux_path(const char *path)
{
	char *result = strdup(path);
	char *p;
	for (p = result; *p; p++)
		if (*p == '\\')
			*p = '/';
	/* "//host/share" is the folder "/host/share" */
	while (result[0] == '/' && result[1] == '/')
		memmove(result, result + 1, strlen(result));
	return result;
}

/* A UTF-16 string as a Linux path (the names used here are ASCII). */
static char *linux_path_w(const WCHAR *path)
{
	size_t length = 0, i;
	char *narrow, *result;
	while (path[length])
		length++;
	narrow = malloc(length + 1);
	for (i = 0; i < length; i++)
		narrow[i] = path[i] < 128 ? (char)path[i] : '?';
	narrow[length] = 0;
	result = linux_path(narrow);
	free(narrow);
	return result;
}

BOOL CopyFileEx(const char *existingFileName, const char *newFileName, CopyProgressRoutine progress,
	void *data, BOOL cancel, int32_t flags)
{
	char *sourcePath = linux_path(existingFileName), *targetPath = linux_path(newFileName);
	FILE *source = fopen(sourcePath, "rb"), *target = NULL;
	struct stat info;
	int64_t total, transferred = 0;
	char buffer[65536];
	size_t count;
	BOOL ok = 0;

	if (source == NULL || fstat(fileno(source), &info) != 0 || (target = fopen(targetPath, "wb")) == NULL)
		goto done;
	total = info.st_size;
	if (progress != NULL && progress(total, 0, total, 0, 1, CALLBACK_STREAM_SWITCH, NULL, NULL, data) != PROGRESS_CONTINUE)
		goto cancelled;
	while ((count = fread(buffer, 1, sizeof buffer, source)) > 0) {
		if (fwrite(buffer, 1, count, target) != count)
			goto done;
		transferred += count;
		if (progress != NULL && progress(total, transferred, total, transferred, 1, CALLBACK_CHUNK_FINISHED, NULL, NULL, data) != PROGRESS_CONTINUE)
			goto cancelled;
	}
	ok = !ferror(source);
	goto done;
cancelled:
	fclose(target);
	target = NULL;
	unlink(targetPath);
	errno = ERROR_REQUEST_ABORTED;
done:
	if (target != NULL && fclose(target) != 0)
		ok = 0;
	if (source != NULL)
		fclose(source);
	free(sourcePath);
	free(targetPath);
	return ok;
}

BOOL QueryPerformanceCounter(int64_t *count)
{
	struct timespec now;
	clock_gettime(CLOCK_MONOTONIC, &now);
	*count = (int64_t)now.tv_sec * 1000000000 + now.tv_nsec;
	return 1;
}

BOOL QueryPerformanceFrequency(int64_t *frequency)
{
	*frequency = 1000000000;
	return 1;
}

/* There is no speaker: the call takes as long as the tone would. */
BOOL Beep(int32_t frequency, int32_t duration)
{
	usleep((useconds_t)duration * 1000);
	return 1;
}

typedef struct {
	uint32_t scope, type, displayType, usage;
	WCHAR *localName, *remoteName, *comment, *provider;
} NETRESOURCE;

/* Connecting to a share succeeds where its folder exists; no credentials are checked. */
int32_t WNetAddConnection2W(NETRESOURCE *resource, const WCHAR *password, const WCHAR *userName, uint32_t flags)
{
	char *path = linux_path_w(resource->remoteName);
	struct stat info;
	int32_t result = (stat(path, &info) == 0 && S_ISDIR(info.st_mode)) ? 0 : ERROR_BAD_NETPATH;
	free(path);
	return result;
}

int32_t WNetCancelConnection2W(const WCHAR *name, uint32_t flags, BOOL force)
{
	return 0;
}

typedef struct {
	WCHAR *netname;
	uint32_t type;
	WCHAR *remark;
	int32_t permissions, maxUses, currentUses;
	WCHAR *path;
} SHARE_INFO_502;

/* The share's folder is linked to /<address>/<share> by whoever hosts the server; here the
 * folder only has to exist. */
int32_t NetShareAdd(const WCHAR *server, int32_t level, SHARE_INFO_502 *info, uint32_t *parameterError)
{
	char *path = linux_path_w(info->path);
	struct stat status;
	int32_t result = (stat(path, &status) == 0 && S_ISDIR(status.st_mode)) ? 0 : NERR_UnknownDevDir;
	free(path);
	return result;
}

/* Signing in as another user is refused. */
BOOL LogonUser(const char *userName, const char *domain, const char *password, int32_t logonType,
	int32_t logonProvider, void **token)
{
	errno = ERROR_LOGON_FAILURE;
	return 0;
}

BOOL DuplicateToken(void *existingToken, int32_t impersonationLevel, void **duplicateToken)
{
	errno = ERROR_LOGON_FAILURE;
	return 0;
}
