out = src/WinformsEarthV2/bin/Debug/net48

build:
	dotnet build src/WinformsEarthV2
	gcc -shared -fPIC -o $(out)/libUser32.so stubs/User32.c -lX11 -l:libgdiplus.so.0
	mcs -r:System.Drawing stubs/MapServer.cs -out:$(out)/MapServer.exe

test: build
	LD_LIBRARY_PATH=$(CURDIR)/$(out) dotnet test tests

start: build
	mono $(out)/MapServer.exe & mono $(out)/WinformsEarthV2.exe; kill $$!

install:
	apt-get update
	apt-get install -y mono-devel libmono-system-windows-forms4.0-cil libgdiplus xvfb xauth gcc libx11-dev
