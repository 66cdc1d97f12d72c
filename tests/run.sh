#!/bin/bash
# Builds the program and runs it with mono, one case per job and two with nothing installed, checking the exit code.
cd "$(dirname "$0")/.." || exit 1
dotnet build -v q src/VideoSitesUpdater/VideoSitesUpdater || exit 1
T=$(mktemp -d)
mkdir "$T/new"
echo '[assembly: System.Reflection.AssemblyFileVersion("1.0.9.0")]' > "$T/v.cs"
sn -q -k "$T/k.snk"
mcs -t:library -out:"$T/HDX4VideoSites.dll" stubs/HDX4VideoSites.cs &&
mcs -t:library -out:"$T/unsigned.dll" stubs/HDX4VideoSites.cs "$T/v.cs" &&
mcs -t:library -keyfile:"$T/k.snk" -out:"$T/new/HDX4VideoSites.dll" stubs/HDX4VideoSites.cs "$T/v.cs" || exit 1
M=$T
pass=0
fail=0
check()
{
	want=$1
	text=$2
	shift 2
	out=$(MONO_PATH="$M" mono src/VideoSitesUpdater/VideoSitesUpdater/bin/Debug/net48/VideoSitesUpdater.exe "$@")
	rc=$?
	if [ $rc = $want ] && [[ $out == *"$text"* ]]; then
		pass=$((pass+1))
	else
		fail=$((fail+1))
		echo "FAIL: args '$*': exit $rc, want $want; output: $out"
	fi
}
check 2 "Current Version: 1.0.8.124"
check 3 "" "$T/missing.dll"
check 1 "" "$T/HDX4VideoSites.dll"
check 4 "" "$T/unsigned.dll"
check 0 "" "$T/new/HDX4VideoSites.dll"
# none installed
M=
check 2 "Current Version: "
check 0 "" "$T/new/HDX4VideoSites.dll"
if gacutil -l HDX4VideoSites | grep -q "Version=1.0.8.124"; then
	gacutil -u HDX4VideoSites > /dev/null
else
	fail=$((fail+1))
	echo "FAIL: gacutil -l does not list HDX4VideoSites"
fi
echo "$pass passed, $fail failed"
[ $fail = 0 ]
