#!/bin/bash
# Runs the program as the README starts it, in a new folder with two DLLs and one other file,
# and checks the three files that it writes there.
root=$(cd "$(dirname "$0")/.." && pwd)
dir=$(mktemp -d) want=$(mktemp -d)
trap 'rm -rf "$dir" "$want"' EXIT
fail() { echo "FAIL: $1"; echo "0 passed, 1 failed"; exit 1; }

cd "$dir"
printf 'first' >Alpha.dll
printf 'second' >Beta.dll
printf 'other' >Gamma.txt
dotnet run --project "$root/src" || fail "the program did not run"

for n in Alpha Beta; do
  h=$(md5sum "$n.dll" | cut -d' ' -f1)
  echo "if (md5file(xorstr(\"RustClient_Data/Managed/$n.dll\")) != xorstr(\"$h\")) { ExitProcess(0); }" >>"$want/lines"
  echo "xorstr(\"$n\" ), xorstr(\"$h\" )," >>"$want/pairs"
done

# Listing order is not fixed, so both sides are sorted; exact matches also keep Gamma.txt out.
# Entries are joined with ",\n": the last one, which has no comma, gets one before sorting.
diff <(sort "$want/lines") <(sort hashesList.txt) || fail "hashesList.txt"
diff <(sort "$want/pairs") <(paste -d' ' <(sed '$s/$/,/' names.txt) <(sed '$s/$/,/' hashesListForDll.txt) | sort) ||
  fail "names.txt and hashesListForDll.txt do not pair each name with its hash"
echo "1 passed, 0 failed"
