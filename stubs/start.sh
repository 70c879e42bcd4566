#!/bin/sh
# 以 stubs/ 的替代品啟動 PellaNia：主站替代品在 127.0.0.1:8123，設定包進 run/PellaNia.spk。
# 其餘參數交給 PellaNia.exe（例如 --agree-licenses，由使用者自行決定）。
set -e
cd "$(dirname "$0")/.."
dotnet build PellaNia.csproj -c Release -v q -nologo
rm -rf run && mkdir -p run/site run/cpk/www
cp bin/Release/net48/* run/
# Mono 找 .\PellaNia.Archive.exe 時照字面在 PATH 中找：放一個這樣命名的連結
mkdir -p run/archiver && cp run/PellaNia.Archive.exe run/archiver/ && chmod +x run/archiver/PellaNia.Archive.exe
ln -s PellaNia.Archive.exe 'run/archiver/.\PellaNia.Archive.exe'
export PATH="$PWD/run/archiver:$PATH"
cp -r stubs/server/data/* run/site/
cp main.cfg run/cpk/
(cd run/cpk && 7z a -t7z ../PellaNia.spk main.cfg >/dev/null && rm main.cfg)
echo '<html><body>PellaNia</body></html>' > run/cpk/www/index.htm
(cd run/cpk && 7z a -t7z ../PellaNia.cpk www >/dev/null)
cp run/PellaNia.cpk run/site/
python3 stubs/server/server.py --port 8123 --root run/site &
SITE=$!
trap 'kill $SITE' EXIT
sleep 1
cd run
if [ -z "$DISPLAY" ]; then X="xvfb-run -a"; else X=""; fi
MONO_IOMAP=all $X mono PellaNia.exe "$@"
