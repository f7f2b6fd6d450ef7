/*
 * kernel32.c - stand-in for the Windows kernel32 calls that TrendConverter
 * makes, so that it runs under Mono where Windows is not (App.config maps
 * kernel32.dll to this library on other systems): GetPrivateProfileStringA
 * reads an INI file, AttachConsole answers that the console is attached.
 */
#include <ctype.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

/* the text without the white space around it */
static char *Trim(char *text)
{
	char *end;

	while (isspace((unsigned char)*text))
		text++;
	end = text + strlen(text);
	while (end > text && isspace((unsigned char)end[-1]))
		*--end = '\0';
	return text;
}

/* copies the value of key in section of the INI file, or the default where it has none, into buffer; returns the count copied */
int GetPrivateProfileStringA(const char *section, const char *key, const char *defaultValue, char *buffer, int size, const char *fileName)
{
	char line[1024], current[256] = "", *text, *equals;
	const char *value = defaultValue ? defaultValue : "";
	FILE *ini = fopen(fileName, "r");
	int count;

	while (ini && fgets(line, sizeof line, ini))
	{
		text = Trim(line);
		if (*text == '[' && strchr(text, ']'))
		{
			*strchr(text, ']') = '\0';
			snprintf(current, sizeof current, "%s", Trim(text + 1));
		}
		else if (strcasecmp(current, section) == 0 && (equals = strchr(text, '=')) != NULL)
		{
			*equals = '\0';
			if (strcasecmp(Trim(text), key) == 0)
			{
				value = Trim(equals + 1);
				break;
			}
		}
	}
	count = size > 0 ? snprintf(buffer, size, "%s", value) : 0;
	if (size > 0 && count >= size)
		count = size - 1;
	if (ini)
		fclose(ini);
	return count;
}

/* the program's output goes to the console it was started from */
int AttachConsole(int processId)
{
	(void)processId;
	return 1;
}
