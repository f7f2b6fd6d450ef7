/*
 * TrendAccess.c - the trend access library of TrendConverter
 *
 * Opens the trend history files of CitectSCADA trends, reports how many of a
 * trend's samples are unique and writes event trends that store only the
 * changes. The trend files are kept in their plainest form, a stand-in for
 * CitectSCADA's own:
 *   FILENAME.HST			the trend's header, its properties as TAG=value lines
 *   FILENAME.000, .001 ...	up to FILES of them, a sample a line: time,value,
 *							time as yyyy-MM-dd HH:mm:ss, in time order across the files
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <sys/stat.h>

#ifdef _WIN32
#include <direct.h>
#define TRENDAPI __declspec(dllexport)
#define mkdir(path, mode) _mkdir(path)
#else
#define TRENDAPI
#endif

#define PATH_SIZE	300

#define OPTION_CSV				0x02	/* Program.Options.eCSV: the unique samples also go to FILENAME.csv */
#define TREND_ERROR_NO_TREND	(-1)	/* TrendConvert: a trend is missing */

/* one property of a TREND record, as Properties.ThePointer lays it out */
typedef struct
{
	char name[64];
	char value[260];
	int required;
} TrendProp;

/* one sample of a trend */
typedef struct
{
	char time[20];
	double value;
} TrendSample;

/* an open trend */
typedef struct Trend
{
	TrendProp *props;
	int propCount;
	char fileName[PATH_SIZE];	/* its files, without extension */
	int create;					/* a new trend, written to its files when closed */
	TrendSample *samples;
	int count;
	int capacity;
	struct Trend *next;
} Trend;

static Trend *openTrends = NULL;
static char iniPath[PATH_SIZE] = "";
static char logFileName[PATH_SIZE] = "";
static int debugTrace = 0;

/* the program joins paths with '\', read here as '/' */
static void LocalPath(char *path)
{
#ifndef _WIN32
	for (; *path; path++)
		if (*path == '\\')
			*path = '/';
#endif
}

/* a line in the log file; a trace line only where DebugTrace is on */
static void LogLine(int trace, const char *format, ...)
{
	FILE *log;
	va_list args;
	time_t now = time(NULL);
	char stamp[20];

	if (logFileName[0] == '\0' || (trace && !debugTrace) || (log = fopen(logFileName, "a")) == NULL)
		return;
	strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
	fprintf(log, "%s %s", stamp, trace ? "trace: " : "");
	va_start(args, format);
	vfprintf(log, format, args);
	va_end(args);
	fputc('\n', log);
	fclose(log);
}

/* the value of the trend's property, empty where it has none */
static const char *PropValue(const Trend *trend, const char *name)
{
	int index;

	for (index = 0; index < trend->propCount; index++)
		if (strcmp(trend->props[index].name, name) == 0)
			return trend->props[index].value;
	return "";
}

/* how many data files the trend keeps */
static int TrendFiles(const Trend *trend)
{
	int files = atoi(PropValue(trend, "FILES"));
	return files > 0 ? files : 1;
}

/* the value as the trend's STORMETHOD keeps it: scaled 2-byte samples hold whole numbers in the 16-bit range */
static double StoredValue(const Trend *trend, double value)
{
	if (strstr(PropValue(trend, "STORMETHOD"), "2-byte") == NULL)
		return value;
	value = value < -32768 ? -32768 : value > 32767 ? 32767 : value;
	return (double)(int)(value + (value < 0 ? -0.5 : 0.5));
}

static void AddSample(Trend *trend, const char *time, double value)
{
	if (trend->count == trend->capacity)
	{
		trend->capacity = trend->capacity ? trend->capacity * 2 : 256;
		trend->samples = realloc(trend->samples, sizeof(TrendSample) * trend->capacity);
	}
	snprintf(trend->samples[trend->count].time, sizeof trend->samples[0].time, "%s", time);
	trend->samples[trend->count++].value = value;
}

/* makes the folders of a file's path where they are missing */
static void MakeFolders(char *path)
{
	char *separator, keep;

	for (separator = strpbrk(path + 1, "/\\"); separator; separator = strpbrk(separator + 1, "/\\"))
	{
		keep = *separator;
		*separator = '\0';
		mkdir(path, 0777);
		*separator = keep;
	}
}

static Trend *FreeTrend(Trend *trend)
{
	free(trend->samples);
	free(trend->props);
	free(trend);
	return NULL;
}

TRENDAPI void TrendAccessCloseTrend(Trend *trend);

TRENDAPI void TrendAccessInit(void)
{
	openTrends = NULL;
}

TRENDAPI void TrendAccessShutdown(void)
{
	while (openTrends)
		TrendAccessCloseTrend(openTrends);
}

TRENDAPI void TrendAccessSetIni(const char *ini)
{
	snprintf(iniPath, sizeof iniPath, "%s", ini ? ini : "");
}

TRENDAPI void TrendAccessSetLog(const char *logFile, int trace)
{
	snprintf(logFileName, sizeof logFileName, "%s", logFile ? logFile : "");
	LocalPath(logFileName);
	debugTrace = trace;
	LogLine(1, "log set for %s", iniPath);
}

/*
 * Opens the trend of these properties and reads its samples, or with create
 * makes a new empty trend and writes its HST. Returns the trend, or NULL with
 * the reason in the log.
 */
TRENDAPI Trend *TrendAccessLogSetup(const TrendProp *props, int count, int create)
{
	Trend *trend = calloc(1, sizeof(Trend));
	char path[PATH_SIZE + 16], line[256], time[20];
	const char *name;
	double value;
	FILE *file;
	int index;

	trend->props = malloc(sizeof(TrendProp) * (count > 0 ? count : 1));
	memcpy(trend->props, props, sizeof(TrendProp) * (count > 0 ? count : 0));
	trend->propCount = count;
	trend->create = create;
	name = PropValue(trend, "NAME");
	if (name[0] == '\0' || PropValue(trend, "FILENAME")[0] == '\0')
	{
		LogLine(0, "Trend %s not opened: it has no NAME or FILENAME", name);
		return FreeTrend(trend);
	}
	snprintf(trend->fileName, sizeof trend->fileName, "%s", PropValue(trend, "FILENAME"));
	LocalPath(trend->fileName);
	snprintf(path, sizeof path, "%s.HST", trend->fileName);
	if (create)
	{
		MakeFolders(path);
		if ((file = fopen(path, "w")) == NULL)
		{
			LogLine(0, "Trend %s not created: %s cannot be written", name, path);
			return FreeTrend(trend);
		}
		for (index = 0; index < count; index++)
			fprintf(file, "%s=%s\n", props[index].name, props[index].value);
		fclose(file);
		LogLine(0, "Trend %s created: %s", name, path);
	}
	else
	{
		if ((file = fopen(path, "r")) == NULL)
		{
			LogLine(0, "Trend %s not opened: no HST file %s", name, path);
			return FreeTrend(trend);
		}
		fclose(file);
		for (index = 0; index < TrendFiles(trend); index++)
		{
			snprintf(path, sizeof path, "%s.%03d", trend->fileName, index);
			if ((file = fopen(path, "r")) == NULL)
			{
				LogLine(1, "trend %s: no data file %s, skipped", name, path);
				continue;
			}
			while (fgets(line, sizeof line, file))
				if (sscanf(line, "%19[^,],%lf", time, &value) == 2)
					AddSample(trend, time, value);
			fclose(file);
			LogLine(1, "trend %s: %s read, %d samples so far", name, path, trend->count);
		}
		LogLine(0, "Trend %s opened: %d samples", name, trend->count);
	}
	trend->next = openTrends;
	openTrends = trend;
	return trend;
}

TRENDAPI TrendSample *TrendReturnDataPointer(const Trend *trend)
{
	return trend ? trend->samples : NULL;
}

TRENDAPI int TrendGetSampleCount(const Trend *trend)
{
	return trend ? trend->count : 0;
}

/*
 * The share of the trend's samples that are unique: a sample is where its
 * value differs from the one before it, as an event trend has to store it.
 * With OPTION_CSV the unique samples also go to FILENAME.csv. Below 0 where
 * there is no trend or no sample.
 */
TRENDAPI double TrendUniqueRatio(const Trend *trend, int options, int *count)
{
	char path[PATH_SIZE + 16];
	FILE *csv = NULL;
	int index, unique = 0;

	*count = trend ? trend->count : 0;
	if (trend == NULL || trend->count == 0)
	{
		LogLine(0, "Report on trend %s: no samples", trend ? PropValue(trend, "NAME") : "(not opened)");
		return -1;
	}
	if (options & OPTION_CSV)
	{
		snprintf(path, sizeof path, "%s.csv", trend->fileName);
		if ((csv = fopen(path, "w")) == NULL)
			LogLine(0, "Report on trend %s: %s cannot be written", PropValue(trend, "NAME"), path);
	}
	for (index = 0; index < trend->count; index++)
	{
		if (index == 0 || trend->samples[index].value != trend->samples[index - 1].value)
		{
			unique++;
			if (csv)
				fprintf(csv, "%s,%.15g\n", trend->samples[index].time, trend->samples[index].value);
		}
	}
	if (csv)
		fclose(csv);
	LogLine(0, "Trend %s reported: %d unique values from %d samples", PropValue(trend, "NAME"), unique, trend->count);
	return (double)unique / trend->count;
}

/*
 * Writes into outTrend the event samples of inTrend: every (out's SAMPLEPER /
 * in's SAMPLEPER)-th sample, of those each one whose value, as out's STORMETHOD
 * stores it, differs from the last one written. Returns how many were written.
 */
TRENDAPI int TrendConvert(const Trend *inTrend, Trend *outTrend)
{
	double inPeriod, value;
	int step = 1, index, written = 0;

	if (inTrend == NULL || outTrend == NULL)
	{
		LogLine(0, "Convert trend %s: no trend to %s", inTrend ? PropValue(inTrend, "NAME") : "(not opened)", inTrend ? "write to" : "read");
		return TREND_ERROR_NO_TREND;
	}
	inPeriod = atof(PropValue(inTrend, "SAMPLEPER"));
	if (inPeriod > 0)
		step = (int)(atof(PropValue(outTrend, "SAMPLEPER")) / inPeriod + 0.5);
	if (step < 1)
		step = 1;
	LogLine(1, "trend %s: every %d. sample, stored as %s", PropValue(inTrend, "NAME"), step, PropValue(outTrend, "STORMETHOD"));
	for (index = 0; index < inTrend->count; index += step)
	{
		value = StoredValue(outTrend, inTrend->samples[index].value);
		if (written == 0 || value != outTrend->samples[outTrend->count - 1].value)
		{
			AddSample(outTrend, inTrend->samples[index].time, value);
			written++;
		}
	}
	LogLine(0, "Trend %s converted: %d event samples from %d samples", PropValue(inTrend, "NAME"), written, inTrend->count);
	return written;
}

/* A created trend's samples go to its data files, spread in time order over FILES of them; then the trend is freed */
TRENDAPI void TrendAccessCloseTrend(Trend *trend)
{
	Trend **link;
	char path[PATH_SIZE + 16];
	FILE *file;
	int files, part, index;

	if (trend == NULL)
		return;
	for (link = &openTrends; *link; link = &(*link)->next)
	{
		if (*link == trend)
		{
			*link = trend->next;
			break;
		}
	}
	if (trend->create)
	{
		files = TrendFiles(trend);
		for (part = 0; part < files; part++)
		{
			snprintf(path, sizeof path, "%s.%03d", trend->fileName, part);
			if ((file = fopen(path, "w")) == NULL)
			{
				LogLine(0, "Trend %s: %s cannot be written", PropValue(trend, "NAME"), path);
				continue;
			}
			for (index = trend->count * part / files; index < trend->count * (part + 1) / files; index++)
				fprintf(file, "%s,%.15g\n", trend->samples[index].time, trend->samples[index].value);
			fclose(file);
			LogLine(1, "trend %s: %s written", PropValue(trend, "NAME"), path);
		}
		LogLine(0, "Trend %s written: %d samples in %d files", PropValue(trend, "NAME"), trend->count, files);
	}
	LogLine(1, "trend %s closed", PropValue(trend, "NAME"));
	FreeTrend(trend);
}
