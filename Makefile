# Build, test and start SolriRo (see README.md).
SHIM := $(CURDIR)/stubs/ptyshim.so
APP_PORT ?= /tmp/solriro-app

$(SHIM): stubs/ptyshim.c
	gcc -shared -fPIC -O2 -o $@ $< -ldl

build:
	dotnet build src/SolriRo.csproj

test: $(SHIM)
	LD_PRELOAD=$(SHIM) xvfb-run -a dotnet test tests/SolriRo.Tests

start: $(SHIM) build
	LD_PRELOAD=$(SHIM) mono src/bin/Debug/net48/SolriRo.exe

.PHONY: build test start
