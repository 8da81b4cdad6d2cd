# make: builds the stand-ins in stubs/ and the program. make test: runs the tests under Xvfb.
# make run: starts the program against the bridges of stubs/devices.txt (under Xvfb:
# xvfb-run -a make run).
STUBS = stubs/libXR21B142x.so stubs/libuser32.so
export LD_LIBRARY_PATH := $(CURDIR)/stubs

all: $(STUBS)
	dotnet build src/HidUartTestApp.csproj

stubs/lib%.so: stubs/%.c
	gcc -O2 -Wall -shared -fPIC -o $@ $< -lpthread

test: $(STUBS)
	xvfb-run -a dotnet test tests/Form1Tests.csproj

run: all
	XR21B142X_DEVICES=$(CURDIR)/stubs/devices.txt mono src/bin/Debug/net48/HidUartTestApp.exe

.PHONY: all test run
